/*
 * Purchase button for one shop pack. A click asks shop_script to buy the product matching id;
 * hovering grows the button by 0.1 and leaving shrinks it back.
 */
using UnityEngine;

    public class shop_buy_antal_button_script : MonoBehaviour
    {
        public shop_script shop;
        /// <summary>
        /// id must be 150, 300, 600 or 1200 to match a product in shop_script.Buy; any other value
        /// makes the click do nothing.
        /// </summary>
        public int id;
        private const float scaleSpeed = 4f;
        public float maxSize = 1f;
        private float timeOutCounter = 0f;
        private float currentScale = 0f;
        private bool isScaleUp = true;
        private bool isEnable = false;
        private buttonState state;
        private enum buttonState
        {
            bsNone,
            bsBeforeOpening,
            bsOpening,
            bsOpen,
            bsHiding,
            bsHide
        };
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        void OnMouseUp()
        {

            // Buy only starts the store purchase. The antal count is added later, in shop_script's
            // purchase-succeeded handler.
            shop.Buy(id);
        }
        void OnMouseEnter()
        {
            if (state != buttonState.bsHiding && state != buttonState.bsOpening)
            {
                Vector3 newscale = transform.localScale;
                newscale.x += 0.1f;
                newscale.y += 0.1f;
                transform.localScale = newscale;
            }
        }
        void OnMouseExit()
        {
            if (state != buttonState.bsHiding && state != buttonState.bsOpening)
            {
                Vector3 newscale = transform.localScale;
                newscale.x -= 0.1f;
                newscale.y -= 0.1f;
                transform.localScale = newscale;
            }
        }
       
    }
