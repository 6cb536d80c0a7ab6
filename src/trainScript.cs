/*
 * While the camera's playerScript reports playing, runs this train through timed phases: before
 * beforeTime it is pushed forward without drag, until endTime it is braked by a backward force and
 * drag of forse, then it is pushed and also moved directly forward. Passing winPos while above the
 * player's minPosition sets the player's win flag.
 */
using UnityEngine;

public class trainScript : MonoBehaviour
{
    public float time;
    public float beforeSpd;
    public float endSpd;
    public float beforeTime;
    public float endTime;
    public float translateSpd;
    public float forse;
    public float winPos;

    // Update is called once per frame
    void Update()
    {
        if(GameObject.Find("Main Camera").GetComponent<playerScript>().isPlaying)
        {
        time += Time.deltaTime;
        if (time < beforeTime)
        {
            GetComponent<Rigidbody2D>().AddRelativeForce(new Vector3(beforeSpd, 0, 0) * Time.deltaTime);
            GetComponent<Rigidbody2D>().drag = 0;

        }

        else if (time < endTime)
        {
            GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(-forse,0) * Time.deltaTime);
            GetComponent<Rigidbody2D>().drag=forse;
        }



        else if (time > endTime)
        {
            // This phase needs time strictly past endTime, so a frame landing exactly on endTime
            // applies nothing.
            GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(endSpd, 0) * Time.deltaTime);
            gameObject.transform.position += new Vector3(translateSpd, 0, 0) * Time.deltaTime;
            GetComponent<Rigidbody2D>().drag=0;
        }

        if (transform.position.x > winPos) if (transform.position.y > GameObject.Find("Main Camera").GetComponent<playerScript>().minPosition) GameObject.Find("Main Camera").GetComponent<playerScript>().win = true;

    }
    }
}
