/*
 * Opens the shop when clicked. Unless the game is already paused, it closes any open navigation
 * instruction, pauses the game through shop_script and activates the shop's item objects. Hovering
 * enlarges the button by 0.1 on each axis and leaving shrinks it by the same amount, so the scale
 * returns to its start after each pair.
 */
using UnityEngine;

    public class shop_button_script : MonoBehaviour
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

       
        private game_pause_script pause;
        //  navigation instruction
        public map_instruction_script instraction;
        public bool useInstruction = false;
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
            // isEnable records whether the shop's antal count is at most 900000, and Update
            // refreshes it on every frame.
            isEnable = shop.GetAntal() <= 900000;
            pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
        }
        void Update()
        {
            isEnable = shop.GetAntal() <= 900000;
        }
        void OnMouseUp()
        {
          
                // Because opening the shop sets pause.enable, this check stops a second click from
                // reopening it while it is already open or while the game is paused elsewhere.
                if (!pause.enable)
                {
                     //  navigation instruction
                    if (useInstruction && instraction != null && instraction.isSomeOpened)
                    {
                        instraction.CloseMainInstruction();
                    }
                   
                    shop.SetPause(true);
                    for (int i = 0; i < items.Length; ++i)
                    {
                        items[i].active = true;
                    }
                }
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
