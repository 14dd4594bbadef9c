/*
 * Moves a hero shot along a 10-unit straight path. On touching anything not tagged hero, it
 * damages the target if it is tagged enemy, spawns the explosion effect and removes itself. The
 * caller sets path, speed and damage through SetStartParams right after spawning.
 */
using UnityEngine;

    public class hero_wizbang_script : MonoBehaviour {
        public game_information_script gInf;
        private float currentSpeed = 0f;
        private Vector3 currentPos = new Vector3();
        private Vector3 maxPos = new Vector3();

        private float dist;
        private float startTime;

        public part_script boom;
        public int damage = 1;
        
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
                    float distCovered = (Time.time - startTime) * currentSpeed;
                    // Timing matches the turret shot: the clamped Lerp fraction stops the shot at
                    // maxPos once the distance covered exceeds the path length.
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
            if (coll.gameObject.tag != "hero")
            {
                if (coll.gameObject.tag == "enemy")
                {
                    // Every enemy-tagged collider is expected to carry a base_enemy_script.
                    base_enemy_script enemy = coll.gameObject.GetComponent<base_enemy_script>();
                    enemy.Damage(damage);
                }
                Vector3 pos = transform.position;
                pos.z = -8f;
                boom = Instantiate(boom, pos, boom.transform.rotation) as part_script;
                Destroy(gameObject);
            }
        }
        public void SetStartParams(Vector3 pos, float angl, float speed, int dam)
        {
            currentPos = pos;
            // Both ends of the path sit on z -1, so the path length stays at the 10-unit range
            // when pos matches the spawn position.
            currentPos.z = -1f;
            currentSpeed = speed;
            damage = dam;
            float dist = 10;
            maxPos = new Vector3(transform.position.x + (Mathf.Sin(angl * Mathf.Deg2Rad) * dist), transform.position.y + (Mathf.Cos(angl * Mathf.Deg2Rad) * dist), -1f);
            this.dist = Vector3.Distance(currentPos, maxPos);
        }
}
