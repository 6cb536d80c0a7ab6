/*
 * Acts as an anchor point that, once playerScript on "Main Camera" reports isPlaying, clears the
 * "worldMatrixs" object and hands its own Rigidbody2D to physics. It holds up to 16 object
 * references, filled by blockScript.ObjectHitConstructor, and destroys itself once all of them are
 * gone and the player's item is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class blockPointScript : MonoBehaviour
{
    public GameObject myParent;
    /// <summary>
    /// A Unity object that has been destroyed compares equal to null, so a slot counts as empty
    /// again once its object is destroyed.
    /// </summary>
    public GameObject[] objects = new GameObject[16];
    // Update is called once per frame
    void Update()
    {
        if (GameObject.Find("Main Camera").GetComponent<playerScript>().isPlaying)
        {
            // Find returns one match per call, so if several objects share that name, one is
            // removed per frame by each running instance.
            if (GameObject.Find("worldMatrixs"))
            {
                Destroy(GameObject.Find("worldMatrixs"));
            }
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }

        // Slots are filled by playerScript.ObjectHitConstructor; this point is destroyed only when
        // every slot is null.
        if (objects[0] == null
            && objects[1] == null
            && objects[2] == null
            && objects[3] == null
            && objects[4] == null
            && objects[5] == null
            && objects[6] == null
            && objects[7] == null
            && objects[8] == null
            && objects[9] == null
            && objects[10] == null
            && objects[11] == null
            && objects[12] == null
            && objects[13] == null
            && objects[14] == null
            && objects[15] == null
            && GameObject.Find("Main Camera").GetComponent<playerScript>().item == 0)
        {
            Destroy(gameObject);
        }
    }
}
