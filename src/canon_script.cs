/*
 * Runs a turret that either sweeps like border_script's rotation or, in navigation mode, points
 * straight at the hero, and fires canon_wizbang_script shots at a fixed interval. On each frame
 * Update first decides whether the turret is active, using the hero's distance and/or a rectangle
 * the hero must be inside. It then turns the turret and advances the shot timer. A navigation
 * turret fires only while the hero is moving. Each shot is spawned from the wizbang prefab and
 * given its start position, heading and speed through SetStartParams.
 */
using UnityEngine;

    public class canon_script : MonoBehaviour {
        public game_information_script gInf;
        public float shootSpeed;
        private float shootCounter = 0f;
        public float wizbangSpeed;

        public canon_wizbang_script wizbang;

        public bool isArcRotated = false;
        public float rotationSpeed = 0f;
        public float angl1;
        public float angl2;
        public bool isOnClockRotated = true;
        private float rotateTo = 0f;
        /// <summary>
        /// Arc bookkeeping works as in border_script. Start preloads it only for sweeping turrets,
        /// so the swing spans from the start angle minus angl2 to the start angle plus angl1.
        /// </summary>
        private float rotationCounter = 0f;
        public bool isNavigation = false;

        public hero_script hero;

        private game_pause_script pause;

        public bool useRadius = false;
        public float radius = 5f;

        public bool useHeroPos = false;
        /// <summary>
        /// Bounds of the rectangle the hero must be inside when useHeroPos is set; the edges count
        /// as inside.
        /// </summary>
        public float minX, maxX, minY, maxY;
        
        void Start()
        {
            pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
			gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
            rotateTo = transform.eulerAngles.z;
            if (!isNavigation)
            {
                if (isOnClockRotated)
                {
                    rotationCounter += angl1;
                }
                else
                {
                    rotationCounter += angl2;
                }
            }
        }
	
	    void Update () {
            if (!gInf.isGameOver && !pause.enable)
            {
                bool shooting = true;  //  вычисление, нужно ли использовать пушку для стрельбы
                // Both checks can apply together. Failing either one freezes rotation and the shot
                // timer, and the timer resumes from where it stopped.
                if (useRadius)
                {
                    float dist = Vector2.Distance(transform.position, hero.transform.position);
                    if (dist > radius)
                    {
                        shooting = false;
                    }
                }
                if (useHeroPos)
                {
                    Vector3 heroPos = hero.transform.position;
                    if (heroPos.x > maxX || heroPos.x < minX || heroPos.y > maxY || heroPos.y < minY)
                    {
                        shooting = false;
                    }
                }

                if (shooting)
                {
                    if (!isNavigation)
                    {
                        RotateCanon();
                    }
                    else
                    {
                        float x = hero.transform.position.x - transform.position.x;
                        float y = hero.transform.position.y - transform.position.y;
                        // With the hero exactly on the turret there is no direction, so the
                        // previous heading is kept.
                        if (!(x == 0f && y == 0f))
                        {
                            // Headings use z rotation with 0 pointing up: straight up is 0, down
                            // is 180, right is 270 and left is 90.
                            if (x == 0)
                            {
                                if (y > 0)
                                {
                                    rotateTo = 0;
                                }
                                else
                                {
                                    rotateTo = 180f;
                                }
                            }
                            else if (y == 0)
                            {
                                if (x > 0)
                                {
                                    rotateTo = 270f;
                                }
                                else
                                {
                                    rotateTo = 90f;
                                }
                            }
                            else
                            {
                                // Atan(x / y) gives the angle off the vertical axis, and each
                                // quadrant is then corrected. x -1, y 1 gives -45, negated to 45
                                // (up-left). x -1, y -1 gives 45, then 135. x 1, y -1 gives -45,
                                // then 225. x 1, y 1 gives 45, then 315 (up-right).
                                float c = x / y;
                                rotateTo = Mathf.Atan(c) * Mathf.Rad2Deg;
                                if (x < 0 && y > 0)
                                {
                                    rotateTo = -rotateTo;
                                }
                                else if ((x < 0 && y < 0) || (x > 0 && y < 0))
                                {
                                    rotateTo = 180f - rotateTo;
                                }
                                else if (x > 0 && y > 0)
                                {
                                    rotateTo = 360f - rotateTo;
                                }
                            }
                        }
                        RotateTo();
                    }
                    if (!isNavigation || (isNavigation && hero.isMoving))
                    {
                        if (shootSpeed > 0)
                        {
                            shootCounter += Time.deltaTime;
                            // shootSpeed is the gap in seconds between shots. The counter resets
                            // to zero instead of carrying the excess, so with a 0.5 gap a shot
                            // fires on the first frame past 0.5 s.
                            if (shootCounter > shootSpeed)
                            {
                                shootCounter = 0f;
                                Vector3 pos = transform.position;
                                // Shots start on the z -2 layer.
                                pos.z = -2f;
                                canon_wizbang_script shot = Instantiate(wizbang, pos, wizbang.transform.rotation) as canon_wizbang_script;
                                // The turret angle is converted to 360 minus z because
                                // SetStartParams turns a heading into sine for x and cosine for y.
                                // A turret at 90 (facing left) gives 270, whose sine of -1 moves
                                // the shot left.
                                shot.SetStartParams(pos, 360f - transform.eulerAngles.z, wizbangSpeed);
                            }
                        }
                    }
                }
            }
	    }
        private void RotateTo()
        {
            Quaternion newQuat = Quaternion.Euler(0, 0, rotateTo);
            transform.rotation = newQuat;
        }
        private void RotateCanon()
        {
            if (rotationSpeed > 0)
            {
                if (!isArcRotated)
                {
                    // This is the same continuous-spin stepping as in border_script: rotateTo
                    // advances only once the transform has reached it, and it is kept wrapped into
                    // 0 to 360 to match eulerAngles.z.
                    if (Mathf.Abs(rotateTo - transform.eulerAngles.z) < 1f)
                    {
                        if (isOnClockRotated)
                        {
                            rotateTo -= rotationSpeed * Time.deltaTime;
                        }
                        else
                        {
                            rotateTo += rotationSpeed * Time.deltaTime;
                        }
                        if (rotateTo < 0)
                        {
                            rotateTo = 360f + rotateTo;
                        }
                        if (rotateTo >= 360f)
                        {
                            rotateTo = rotateTo - 360f;
                        }
                    }
                }
                else
                {
                    float d = Time.deltaTime * rotationSpeed;
                    rotationCounter += d;
                    if (isOnClockRotated)
                    {
                        rotateTo -= d;
                    }
                    else
                    {
                        rotateTo += d;
                    }
                    if (rotationCounter >= angl1 + angl2)
                    {
                        isOnClockRotated = !isOnClockRotated;
                        rotationCounter = 0f;
                    }
                }
                Quaternion newQuat = Quaternion.Euler(0, 0, rotateTo);
                transform.rotation = newQuat;
            }
        }
}
