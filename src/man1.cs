/*
 * Represents a person who switches to the sitMan sprite once QuakeLevel exceeds nervous. When the
 * hinge joint has been destroyed, which makes it compare equal to null, or the person drops below
 * lowY, it spawns deadObject at its current position and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class man1 : MonoBehaviour {
    public GameObject deadObject;
	public GameObject quakeObject;
    public HingeJoint2D joint;
    public Sprite sitMan;
    public Vector3 startPosition;
    public float nervous;
    public float lowY;
    void Start(){
        startPosition = transform.position;
    }
	// Update is called once per frame
	void Update () {
		if (quakeObject.GetComponent<earthQuakeScript>().QuakeLevel > nervous){
			gameObject.GetComponent<SpriteRenderer>().sprite = sitMan;
		}
        if (joint == null || transform.position.y < lowY){
            GameObject g = Instantiate(deadObject);
            g.transform.position = transform.position;
            Destroy(gameObject);
        }
	}
}
