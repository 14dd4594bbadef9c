/*
 * Flies the object from pt1 to pt2 and then to pt3 after a delay, while it grows toward scaleTo,
 * fades in toward transparentTo and can spin. Speed drops by moving_dec_speed every frame, so
 * motion stops once moving_speed reaches 0 or pt3 is reached. With ignoreMoving set, scaling,
 * fading and spinning keep going without moving and without that stop test.
 */
using UnityEngine;

public class pl1_hero_script : MonoBehaviour
{
public Vector3 pt1;
public Vector3 pt2;
public Vector3 pt3;

public float moving_speed = 1;
public float moving_dec_speed = 0.01f;
public float delay = 0;

public float scaleFrom = 0.5f;
public float scaleTo = 2;
public float scaleSpeed = 0.01f;

public float transparentFrom = 0.05f;
public float transparentTo = 1;
public float transparentSpeed = 0.01f;

public bool ignoreMoving;

public float rotationSpeed;

private states state;
private float delayCounter;

enum states
{
sPt1ToPt2,
sPt2ToPt3,
sNone
}

private float rotateTo;
private game_pause_script pause;

// Use this for initialization
void Start ()
{
pause = GameObject.FindGameObjectWithTag("pause")
.GetComponent<game_pause_script>();

transform.position = pt1;
transform.localScale = new Vector3(scaleFrom, scaleFrom, 1);
ChangeTransparent();

rotateTo = transform.eulerAngles.z;
}

private void ChangeTransparent()
{
SpriteRenderer sprite = GetComponent<SpriteRenderer>();
Color col = new Color(sprite.color.r, sprite.color.g, sprite.color.b, transparentFrom);
sprite.color = col;
}

// Update is called once per frame
void Update()
{
if (!pause.enable)
{
if (delayCounter < delay)
delayCounter += Time.deltaTime;
else
if (moving_speed > 0 && state != states.sNone || ignoreMoving)
{
if (scaleFrom < scaleTo)
{

// scaleFrom and transparentFrom hold the current values. They step once per frame rather than per
// second, and can pass their targets by one step.
scaleFrom += scaleSpeed;
transform.localScale = new Vector3(scaleFrom, scaleFrom, 1);

}

if (transparentFrom < transparentTo)
{
transparentFrom += transparentSpeed;
ChangeTransparent();
}

if (rotationSpeed > 0)
{
Rotate();
}

if (!ignoreMoving)
{
Vector3 pos = transform.position;

Vector2 ptTo = new Vector2();

if (state == states.sPt1ToPt2)
ptTo = pt2;
else
if (state == states.sPt2ToPt3)
ptTo = pt3;

float x = ptTo.x - transform.position.x;
float y = ptTo.y - transform.position.y;

float len = Mathf.Sqrt(x * x + y * y);

if (len != 0)
{
// Each axis moves by its share of the unit direction times this frame's distance: going from (0,0)
// toward (3,4), len is 5, so speed 1 over 0.1 s moves (0.06, 0.08).
pos.x += x / len * Time.deltaTime * moving_speed;
pos.y += y / len * Time.deltaTime * moving_speed;
}

// Snap each axis that passed its target, so that the exact equality test below can succeed.
if (x > 0 && pos.x >= ptTo.x || x < 0 && pos.x <= ptTo.x )
{
pos.x = ptTo.x;
}

if (y > 0 && pos.y >= ptTo.y || y < 0 && pos.y <= ptTo.y )
{
pos.y = ptTo.y;
}

transform.position = pos;

moving_speed -= moving_dec_speed;


if (pos.x == ptTo.x && pos.y == ptTo.y)
{
if (state == states.sPt1ToPt2)
state = states.sPt2ToPt3;
else
if (state == states.sPt2ToPt3)
state = states.sNone;
}
}
}

}
}

void Rotate()
{
if (rotationSpeed > 0)
{
// rotateTo advances only while the current angle is within 1 degree of it. It moves down by
// rotationSpeed per second and is wrapped into the range 0 to 360.
if (Mathf.Abs(rotateTo -
transform.eulerAngles.z) < 1)
{
rotateTo -= rotationSpeed * Time.deltaTime;
if (rotateTo < 0)
{
rotateTo = 360 + rotateTo;
}
if (rotateTo >= 360)
{
rotateTo = rotateTo - 360;
}
}

Quaternion q = Quaternion.Euler(0, 0, rotateTo);

transform.rotation = q;
}
}
}
