/*
 * Pushes a car to the right with a relative force while any quake is active and the car is above
 * minPosition. Above nervous, speed drains at 20 per second. Once the car passes xPos while still
 * having speed, speed is zeroed, drag is made huge to halt it, and stoped is set. Drag returns to
 * 0 if the body later becomes kinematic.
 */
using UnityEngine;
using UnityEngine.UI;

public class carScript : MonoBehaviour {

	public GameObject quakeObject;
    public float nervous;
    public float speed;
    public float minPosition;
    public float xPos;
    public float rPos;
    public bool stoped;
	// Update is called once per frame
	void Update () {
        rPos = transform.position.x;
        if (quakeObject.GetComponent<earthQuakeScript>().QuakeLevel > 0)
        {
            if(transform.position.y > minPosition){
                gameObject.GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(speed * Time.deltaTime, 0));
            }
        }
        if(quakeObject.GetComponent<earthQuakeScript>().QuakeLevel > nervous && speed > 0){
            // speed is checked before subtracting, so it can end slightly below zero: 0.1 minus 20
            // times a 0.016 frame gives -0.22. After that it stops decaying, and the force at the
            // earlier step pushes the car the other way.
            speed = speed - 20 * Time.deltaTime;
        }
        if(transform.position.x > xPos && speed > 0){
            speed = 0;
            gameObject.GetComponent<Rigidbody2D>().drag = 10000;
            stoped = true;
        }
        if(stoped == true && gameObject.GetComponent<Rigidbody2D>().isKinematic == true){
            gameObject.GetComponent<Rigidbody2D>().drag = 0;
        }
	}
}
