/*
 * Drives a clickable physics block. A click sets thing, and while the player's item is 0 the block
 * reports itself to playerScript as the object to destroy; with any other item the click is
 * dropped. During play, losing either hinge joint destroys the other, and after about a second
 * without thisJoint the block removes itself unless undead.
 */
using UnityEngine;
using UnityEngine.UI;

public class blockScript : MonoBehaviour
{
    public bool thing;
    public bool undead;
    public float time;
    public int number;
    public int item;
    public GameObject collisia;
    public HingeJoint2D thisJoint;
    public HingeJoint2D secJoint;
    // Update is called once per frame
    void Update()
    {
        if (GameObject.Find("Main Camera").GetComponent<playerScript>().isPlaying) {
            if (GameObject.Find("worldMatrixs")) { 
                Destroy(GameObject.Find("worldMatrixs")); 
            }
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
        // thing stays set while item is 0, so playerScript receives this block again every frame
        // until something else clears it.
        if (thing) {
            if (GameObject.Find("Main Camera").GetComponent<playerScript>().item == 0){
                GameObject.Find("Main Camera").GetComponent<playerScript>().destroyed = gameObject;
                GameObject.Find("Main Camera").GetComponent<playerScript>().destroing = true;
            }
            else{
                thing = false;}
        }
        // Destroyed components compare equal to null, so once thisJoint is gone time keeps growing
        // every frame during play; with time starting at 0 the block is destroyed on the first
        // frame after more than one second.
        if (thisJoint == null && GameObject.Find("Main Camera").GetComponent<playerScript>().isPlaying){
            Destroy(secJoint);
            time = time + Time.deltaTime;
        }
        if (secJoint == null && GameObject.Find("Main Camera").GetComponent<playerScript>().isPlaying){
            Destroy(thisJoint);}
        if (time > 1 && undead == false){
            Destroy(gameObject);}        
    }
    void OnMouseDown(){thing = true;}
    /// <summary>
    /// Puts image into the first free slot of point's 16; if all slots are full, nothing is stored.
    /// </summary>
    public static void ObjectHitConstructor(GameObject point,GameObject image){        
        // Every check fetches blockPointScript from point again, so point must carry that
        // component.
        for (int a = 0; a < 16; a++) { 
            if(point.GetComponent<blockPointScript>().objects[a] == null) { 
                point.GetComponent<blockPointScript>().objects[a] = image;
                break;
            } 
        }
    }
}
