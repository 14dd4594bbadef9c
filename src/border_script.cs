/*
 * Moves a platform back and forth between two points and rotates it, either spinning continuously
 * or swinging across an arc, on every frame while the game is neither over nor paused. Update
 * drives MoveObject and RotateObject. Movement can be held by isBlocked or, in commanded mode, run
 * for only one leg started by MoveCommand. Start looks up the pause and game-info objects by tag
 * and records the starting angle that both rotation modes build on, so it must run before Update
 * does.
 */
using UnityEngine;

    public class border_script : MonoBehaviour {
        public game_information_script gInf;
        public float movingSpeed = 0f;
        private game_pause_script pause;
        public Vector2 movingPoint1 = new Vector2(0f,0f);
        public Vector2 movingPoint2 = new Vector2(0f,0f);
        /// <summary>
        /// When true the current target is movingPoint1, otherwise it is movingPoint2; the flag
        /// flips on each arrival.
        /// </summary>
        private bool isMovingFrom1to2 = true;

        public bool isArcRotated = false;
	    public float rotationSpeed = 0f;
	    public float angl1;
	    public float angl2;
	    public bool isOnClockRotated = true;
        private float rotateTo = 0f;
        /// <summary>
        /// Degrees swept in the current arc direction, preloaded by Start. Example with angl1 30
        /// and angl2 60, starting at 0 clockwise: the counter starts at 30, the platform turns 60
        /// to -60 and flips, then turns 90 to +30 and flips again. It always swings between the
        /// start angle minus angl2 and the start angle plus angl1.
        /// </summary>
        private float rotationCounter = 0f;

        public bool isCommandMoving = false;
        private bool commandMove = false;
        public bool isBlocked = false;

        void Start()
        {
            pause = GameObject.FindGameObjectWithTag("pause").GetComponent<game_pause_script>();
			gInf = GameObject.FindGameObjectWithTag("game_info_object").GetComponent<game_information_script>();
            rotateTo = transform.eulerAngles.z;
            if (isOnClockRotated)
            {
                rotationCounter += angl1;
            }
            else
            {
                rotationCounter += angl2;
            }
        }
	
	    void Update () {
            if (!gInf.isGameOver && !pause.enable)
            {
                if (!isBlocked)
                {
                    // In commanded mode the platform moves only while a MoveCommand leg is in
                    // progress. isBlocked stops movement, but rotation still runs.
                    if (!isCommandMoving || commandMove)
                    {
                        MoveObject();
                    }
                }
                RotateObject();
            }
	    }
        private void MoveObject()
        {
            if (movingSpeed > 0)
            {
                Vector3 pos = transform.position;
                Vector2 movingPoint;
                if (isMovingFrom1to2)
                {
                    movingPoint = movingPoint1;
                }
                else
                {
                    movingPoint = movingPoint2;
                }
                float x = movingPoint.x - transform.position.x;
                float y = movingPoint.y - transform.position.y;
                float dist = Mathf.Sqrt((x * x) + (y * y));
                if (dist != 0)
                {
                    pos.x += x / dist * Time.deltaTime * movingSpeed;
                    pos.y += y / dist * Time.deltaTime * movingSpeed;
                }
                // Each axis is clamped separately so a large step cannot overshoot. From x 0
                // toward 1 at speed 10 with a 0.2 s frame, the step reaches 2 and is pulled back
                // to 1. Because the clamp assigns the target value exactly, the equality test
                // below detects arrival.
                if ((x > 0 && pos.x >= movingPoint.x) || (x < 0 && pos.x <= movingPoint.x))
                {
                    pos.x = movingPoint.x;
                }
                if ((y > 0 && pos.y >= movingPoint.y) || (y < 0 && pos.y <= movingPoint.y))
                {
                    pos.y = movingPoint.y;
                }
                transform.position = pos;
                if (pos.x == movingPoint.x && pos.y == movingPoint.y)
                {
                    isMovingFrom1to2 = !isMovingFrom1to2;
                    if (isCommandMoving)
                    {
                        commandMove = false;
                    }
                }
            }
        }
        private void RotateObject()
        {
            if (rotationSpeed > 0)
            {
                if (!isArcRotated)
                {
                    // The next step is taken only once the transform has caught up. eulerAngles.z
                    // comes back in 0 to 360, so rotateTo is wrapped into that range to keep this
                    // comparison valid; for example, 0.5 minus a 2 degree step becomes 358.5.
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
        public void MoveCommand(bool on)
        {
            // Passing true targets movingPoint2 and passing false targets movingPoint1. The leg
            // ends and commandMove clears on arrival.
            isMovingFrom1to2 = !on;
            commandMove = true;
        }
}
