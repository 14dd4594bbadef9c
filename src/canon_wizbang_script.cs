/*
 * Flies a turret shot in a straight line toward a point 15 units along its heading. It explodes on
 * the first trigger contact that is not excluded, and ends the game if that contact is the hero.
 * SetStartParams is called right after Instantiate, and the flight is timed from Start.
 */
using UnityEngine;

    public class canon_wizbang_script : MonoBehaviour {
        public game_information_script gInf;
        private float currentSpeed = 0f;
        private Vector3 currentPos = new Vector3();
        private Vector3 maxPos = new Vector3();

        private float dist;
        private float startTime;

        public part_script boom;
        private string exceptObjectName = "canon_object";
        private string exceptObjectName2 = "ignore";
        void Start()
        {
            gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
            startTime = Time.time;
        }

        void Update()
        {
            if (!gInf.isGameOver)
            {
                if (currentSpeed > 0)
                {
                    // Progress is elapsed time multiplied by speed, divided by the full path
                    // length. Lerp clamps the fraction at 1, so the shot parks at maxPos rather
                    // than overshooting.
                    float distCovered = (Time.time - startTime) * currentSpeed;
                    float fracJourney = distCovered / dist;
                    transform.position = Vector3.Lerp(currentPos, maxPos, fracJourney);
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }
        void OnTriggerEnter2D(Collider2D coll)
        {
            // Contacts pass through if they carry the excluded tag (canon_object unless
            // SetStartParams overrides it), the ignore tag, or belong to another shot.
            if (coll.gameObject.tag != exceptObjectName && coll.gameObject.tag != exceptObjectName2 && coll.gameObject.tag != "canon_wizbang_object")
            {
                if (coll.gameObject.tag == "hero")
                {
                    gInf.StartGameOver();
                }
                Vector3 pos = transform.position;
                pos.z = -8f;
                boom = Instantiate(boom, pos, boom.transform.rotation) as part_script;
                Destroy(gameObject);
            }
        }
        public void SetStartParams(Vector3 pos, float angl, float speed, string except = "canon_object")
        {
            exceptObjectName = except;
            currentPos = pos;
            currentSpeed = speed;
            // This local dist is the range. The field this.dist gets the actual 3D path length,
            // which includes any z difference between pos and maxPos.
            float dist = 15;
            maxPos = new Vector3(transform.position.x + (Mathf.Sin(angl * Mathf.Deg2Rad) * dist), transform.position.y + (Mathf.Cos(angl * Mathf.Deg2Rad) * dist), -1f);
            this.dist = Vector3.Distance(currentPos, maxPos);
        }
}
