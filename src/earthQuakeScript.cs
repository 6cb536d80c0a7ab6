/*
 * Shakes the object to simulate an earthquake. FixedUpdate cycles time from 0 up to maxTime. While
 * playerScript reports isPlaying, it raises QuakeLevel by quakeUp per second, writes the rounded
 * level to the "QuakeText" label and places the object relative to startPos. moveVect aims at the
 * positions entry picked by the rounded time, and Update swings quake.x back and forth to add
 * jitter. Pressing K deletes the "uploudedLevel" preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class earthQuakeScript : MonoBehaviour
{
    public float QuakeLevel;
    public float time;
    public float speed;
    public float maxTime;
    public float quakeUp;
    public float regim;
    public float strange;
    public Vector3 startPos;
    public Vector3 moveVect;
    public Vector2[] positions = new Vector2[100];
    public Vector3 quake;
    void Start(){
        startPos = transform.position;
    }

    void FixedUpdate()
    {
        // Convert.ToInt16 rounds to the nearest whole number, with halves going to the even one,
        // so time must stay at or below 99.5 for the rounded index to fit the 100-entry positions
        // array. Keeping maxTime at or below 99.5 ensures this.
        time = time + Time.deltaTime * speed;
        if (time >= maxTime)
        {
            time = 0;
        }
        if (GameObject.Find("Main Camera").GetComponent<playerScript>().isPlaying)
        {
            QuakeLevel = QuakeLevel + quakeUp * Time.deltaTime;
            // Convert.ToInt16 throws an OverflowException once QuakeLevel rounds above 32767.
            GameObject.Find("QuakeText").GetComponent<Text>().text = System.Convert.ToString(System.Convert.ToInt16(QuakeLevel));
            // Position is rebuilt from startPos every step rather than accumulated, and the jitter
            // term moves x by at most 0.0005.
            transform.position = startPos + (moveVect * Time.deltaTime * QuakeLevel*strange)+quake*0.0005f;
        }
        // The divisor stays between 0.5 and 1.5. For example, time 2.6 rounds to 3 and divides by
        // 1.4, while time 2.4 rounds to 2 and divides by 0.6. The result is used on the next step.
        moveVect = new Vector3
            ((positions[System.Convert.ToInt16(time)].x - transform.position.x) / ((System.Convert.ToInt16(time) + 1) - time),
            (positions[System.Convert.ToInt16(time)].y - transform.position.y) / ((System.Convert.ToInt16(time) + 1) - time),
            0);
        if (Input.GetKeyDown("k"))
        {
            PlayerPrefs.DeleteKey("uploudedLevel");
        }
    }

    void Update(){
        // regim flips between 0 and 1 whenever quake.x passes 1 or -1. At 100 units per second,
        // each sweep lasts about two hundredths of a second and may overshoot by one frame's step.
        if (regim == 0 && quake.x < 1)
            quake = quake + new Vector3(Time.deltaTime * 100, 0);
        else if(regim == 0)
            regim = 1;

        if (regim == 1 && quake.x > -1)
            quake = quake - new Vector3(Time.deltaTime * 100, 0);

        else if (regim == 1)
            regim = 0;

    }



}
