/*
 * Close button for the shop. A click resumes the game, hides the item objects and then hides this
 * button's own object; hover scaling matches the other shop buttons.
 */
using UnityEngine;

    public class shop_close_button_script : MonoBehaviour
    {
        public shop_script shop;
        public Transform[] items;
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
            // Clearing the pause flag lets the paused scripts resume on their next Update. The
            // shop open button works again too, since it checks pause.enable.
            shop.SetPause(false);
            for (int i = 0; i < items.Length; ++i)
            {
                items[i].active = false;
            }
            // This sets the active state of this button's game object, so the button hides itself
            // as well.
            active = false;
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
