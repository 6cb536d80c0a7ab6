/*
 * Keeps two joint bodies near a sibling named "image" once this body turns Dynamic. On the first
 * such frame it records their offsets from "image" and sets played, without moving anything.
 * Afterwards it sets each body's velocity against its drift from the recorded offset, scaled by
 * strength, like a spring. With strength 5, a drift of 0.2 units gives a velocity of 1 unit per
 * second back toward the offset.
 */
using UnityEngine;

public class myJoint : MonoBehaviour
{
    public GameObject joint;
    public GameObject jointF;
    public Vector3 startJoi;
    public Vector3 startJoiF;
    public Vector3 myForse;
    public float strength;
    public bool played;
    // Update is called once per frame
    void Update()
    {
        if (gameObject.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Dynamic)
        {
            if (played == false)
            {
                // transform.parent must contain a child named "image", and it is looked up again
                // on every use.
                startJoi = joint.transform.position - transform.parent.Find("image").position;
                startJoiF = jointF.transform.localPosition - transform.parent.Find("image").position;
                played = true;
            }
            else
            {
                joint.GetComponent<Rigidbody2D>().velocity = -(joint.transform.position - transform.parent.Find("image").position - startJoi) * strength;
                jointF.GetComponent<Rigidbody2D>().velocity = -(jointF.transform.localPosition - transform.parent.Find("image").position - startJoiF) * strength;
            }
        }
    }
}
