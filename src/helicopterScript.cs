/*
 * Steers a 2D rigidbody toward Point's x position and animates the rotator by stretching its x
 * scale back and forth. This only happens while time is at most maxT and the body is at least one
 * unit above Point; otherwise the rotator is set to a fixed scale. Each physics step measures the
 * horizontal distance to Point, tilts the body, and applies a relative force. When the camera's
 * playerScript reports not playing, the body is made static instead.
 */
using UnityEngine;

public class helicopterScript : MonoBehaviour {
    public GameObject Point;
    public GameObject rotator;
    public Sprite copter;
    public Sprite copterA;
    public float rotate;
    public float rotatorSpd;
    public float landingSpd;
    public float flySpd;
    public float maxRote;
    public float realRote;
    public float minPos;
    public float maxPos;
    public float time;
    public float maxT;
    public float rotRegim;
    public Vector2 forses;
    void FixedUpdate()
    {
        float s;
        if (transform.position.x > Point.transform.position.x) { s = transform.position.x - Point.transform.position.x; }
        else { s = Point.transform.position.x - transform.position.x; }
        // The allowed tilt grows with distance: with realRote 2 and s 15, maxRote is 2*15-10 = 20
        // degrees either side of 180.
        maxRote = realRote * s - 10;
        if (time <= maxT && transform.position.y >= Point.transform.position.y + 1) {
            // rotRegim 0 shrinks the x scale to 0.1 and rotRegim 1 grows it to 2, so the scale
            // swings between those two bounds.
            if (rotRegim == 0)
            {
                if (rotator.transform.localScale.x > 0.1f)
                {
                    rotator.transform.localScale -= new Vector3(rotatorSpd, 0, 0) * Time.deltaTime;
                }
                else
                {
                    rotRegim = 1;
                }
            }
            else if (rotRegim == 1)
            {
                if (rotator.transform.localScale.x < 2)
                {
                    rotator.transform.localScale += new Vector3(rotatorSpd, 0, 0) * Time.deltaTime;
                }
                else
                {
                    rotRegim = 0;
                }
            }
            time += Time.deltaTime;
            if (GameObject.Find("Main Camera").GetComponent<playerScript>().isPlaying)
            {

                // The force is applied before forses is chosen below, so each step pushes with the
                // value picked in the previous step.
                gameObject.GetComponent<Rigidbody2D>().AddRelativeForce(forses * Time.deltaTime);
                // Inside the band from minPos left to maxPos right of Point, the body descends at
                // landingSpd and its angle is eased back toward 179–181 degrees.
                if (Point.transform.position.x + maxPos > transform.position.x && Point.transform.position.x - minPos < transform.position.x)
                {
                    forses = new Vector2(0, -landingSpd);
                    if (transform.eulerAngles.z < 179)
                    {
                        transform.eulerAngles += new Vector3(0, 0, rotate) * Time.deltaTime;
                    }
                    else if (transform.eulerAngles.z > 181)
                    {
                        transform.eulerAngles -= new Vector3(0, 0, rotate) * Time.deltaTime;
                    }

                }
                else if (Point.transform.position.x + maxPos < transform.position.x)
                {
                    forses = new Vector3(0, -flySpd);
                    // The angle is pushed up to 180 + maxRote and pulled back once past it, so it
                    // rocks around that limit.
                    if (transform.eulerAngles.z < 180 + maxRote)
                    {
                        transform.eulerAngles += new Vector3(0, 0, rotate) * Time.deltaTime;
                    }
                    else
                    {
                        transform.eulerAngles -= new Vector3(0, 0, rotate) * Time.deltaTime;
                    }
                }
                else if (Point.transform.position.x - minPos > transform.position.x)
                {
                    forses = new Vector3(0, -flySpd);
                    if (transform.eulerAngles.z > 180 - maxRote)
                    {
                        transform.eulerAngles -= new Vector3(0, 0, rotate) * Time.deltaTime;
                    }
                    else
                    {
                        transform.eulerAngles += new Vector3(0, 0, rotate) * Time.deltaTime;
                    }
                }
            }
            else
            {
                gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }
        }
        else
        {
            // Once the time runs out or the body is at or below Point plus one, the rotator is set
            // to a fixed scale.
            rotator.transform.localScale = new Vector3(2, 0.04f, 1);
        }
        }
    }
