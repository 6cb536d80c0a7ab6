/*
 * Every 0.1 s of accumulated time, measures how far this object moved in y, then rotates rotated
 * about z according to whether it rose or fell.
 */
using UnityEngine;

public class torqueScript : MonoBehaviour
{
    public GameObject rotated;
    public float maxAngle;
    public float minAngle;
    public float speed;
    public float i;
    public float limit;
    public float regim;
    public float moveSpd;
    public Vector3 lastPos;

    void FixedUpdate()
    {
        
        i += Time.deltaTime;
        if (i<0.05f)
        {
            lastPos=transform.position;
        }else if(i>0.1f)
        {
          
            moveSpd=transform.position.y-lastPos.y;
            i=0;
        }
        // Rising turns z up at double speed while below minAngle; falling turns it down while
        // above maxAngle.
        if(moveSpd>0) if(rotated.transform.eulerAngles.z< minAngle) rotated.transform.eulerAngles=rotated.transform.eulerAngles + new Vector3(0, 0, speed) * Time.deltaTime*2;
        if(moveSpd<0)if(rotated.transform.eulerAngles.z>maxAngle) rotated.transform.eulerAngles=rotated.transform.eulerAngles - new Vector3(0, 0, speed) * Time.deltaTime;
    }



}
