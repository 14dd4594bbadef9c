/*
 * Holds the player's antal count, saved in PlayerPrefs under antal_count, and sells four packs of
 * it through the OpenIAB billing plugin on the Google store. Start loads the count, maps each
 * product id to itself for that store and initialises billing with full purchase verification. The
 * handlers attached in OnEnable react to billing events: billing support triggers an inventory
 * query, and a successful purchase adds its pack size to the saved count and consumes the
 * purchase. Buy starts a purchase for a button's pack size, and SetPause gives the shop buttons
 * access to the shared pause flag.
 */
using UnityEngine;
using OnePF;

    public class shop_script : MonoBehaviour
    {
        const string antal150 = "150_t_antal";
        const string antal300 = "300_t_antal";
        const string antal600 = "600_t_antal";
        const string antal1200 = "1200_t_antal";
        /// <summary>
        /// Set once billing is reported as supported.
        /// </summary>
        private bool _isInitialized;
        private int antal;
        public game_pause_script pause;
        // Use this for initialization
        void Start()
        {
            // Defaults to 0 when nothing has been saved yet.
            antal = PlayerPrefs.GetInt("antal_count", 0);
            OpenIAB.mapSku(antal150, OpenIAB_Android.STORE_GOOGLE, antal150);
            OpenIAB.mapSku(antal300, OpenIAB_Android.STORE_GOOGLE, antal300);
            OpenIAB.mapSku(antal600, OpenIAB_Android.STORE_GOOGLE, antal600);
            OpenIAB.mapSku(antal1200, OpenIAB_Android.STORE_GOOGLE, antal1200);


            string PKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";


            Options o = new Options();
            // VERIFY_EVERYTHING has the plugin verify purchases using the key supplied in
            // storeKeys for the Google store.
            o.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
            o.storeKeys = new System.Collections.Generic.Dictionary<string, string>
            {
                { OpenIAB_Android.STORE_GOOGLE, PKey }
            };
            OpenIAB.init(o);
        }

        // Update is called once per frame
        void Update()
        {

        }
        public int GetAntal()
        {
            return antal;
        }
        public void SetPause(bool enable)
        {
            pause.enable = enable;
        }
        public void Buy(int id)
        {
            // Only the four pack sizes start a purchase; any other id is ignored.
            if (id == 150)
            {
                OpenIAB.purchaseProduct(antal150);
            }
            else if (id == 300)
            {
                OpenIAB.purchaseProduct(antal300);
            }
            else if (id == 600)
            {
                OpenIAB.purchaseProduct(antal600);
            }
            else if (id == 1200)
            {
                OpenIAB.purchaseProduct(antal1200);
            }

        }

        /// <summary>
        /// Unity calls OnEnable before Start, so the handlers are in place before init can raise
        /// billing events. OnDisable removes the same set so the static events stop calling a
        /// disabled or destroyed shop.
        /// </summary>
        private void OnEnable()
        {
            // Listen to all billing events
            OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
            OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceeded;
            OpenIABEventManager.restoreFailedEvent += OnRestoreFailed;
        }
        private void OnDisable()
        {
            // Remove all event handlers
            OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
            OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
            OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
            OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
            OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
            OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceeded;
            OpenIABEventManager.restoreFailedEvent -= OnRestoreFailed;
        }
        private void billingSupportedEvent()
        {
            _isInitialized = true;
            // The result goes to queryInventorySucceededEvent, which does nothing with it.
            OpenIAB.queryInventory(new[] { antal150, antal300, antal600, antal1200 });
        }
        private void billingNotSupportedEvent(string error)
        {
        }

        private void queryInventorySucceededEvent(Inventory inventory)
        {
        }

        private void queryInventoryFailedEvent(string error)
        {
        }

        private void purchaseSucceededEvent(Purchase purchase)
        {
            int add_antal = 0;
            bool toDel = false;
            switch (purchase.Sku)
            {

                case antal150:
                    toDel = true;
                    add_antal = 150;
                    break;
                case antal300:
                    toDel = true;
                    add_antal = 300;
                    break;
                case antal600:
                    toDel = true;
                    add_antal = 600;
                    break;
                case antal1200:
                    toDel = true;
                    add_antal = 1200;
                    break;


            }
            // The saved value is re-read before the pack is added; for example, 100 stored plus a
            // 300 pack saves 400. An unknown product adds 0 and is not consumed.
            antal = PlayerPrefs.GetInt("antal_count", 0) + add_antal;
            PlayerPrefs.SetInt("antal_count", antal);
            if (toDel)
            {
                // Consuming the purchase lets the same pack be bought again.
                OpenIAB.consumeProduct(purchase);
            }
        }

        private void purchaseFailedEvent(int errorCode, string errorMessage)
        {

        }

        private void consumePurchaseSucceededEvent(Purchase purchase)
        {
        }

        private void consumePurchaseFailedEvent(string error)
        {
        }

        private void OnRestoreSucceeded()
        {
        }

        private void OnRestoreFailed(string error)
        {
        }

       
    }
