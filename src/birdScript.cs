/*
 * Moves the object along moveVector at speed per second and animates it between two sprites, but
 * only on frames where the quake object's QuakeLevel is at least nervous; below that it stays put
 * and keeps its current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class birdScript : MonoBehaviour
{
    public GameObject quakeObject;
    public Vector3 moveVector;
    public float speed;
    public float i;
    public float animSpd;
    public float nervous;
    public Sprite bird;
    public Sprite birdI;
    // Update is called once per frame
    void Update()
    {
        if (quakeObject.GetComponent<earthQuakeScript>().QuakeLevel >= nervous)
        {
            transform.position = transform.position + moveVector * speed * Time.deltaTime;
            // The counter i grows by animSpd per second: from 0 up to 5 the first sprite shows,
            // from 5 up to 10 the second, and reaching 10 resets it to 0. For example, animSpd 10
            // shows each sprite for half a second.
            i = i + Time.deltaTime * animSpd;
            if (i < 5)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = bird;
            }
            else if (i < 10)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = birdI;
            }
            else
            {
                i = 0;
            }
        }
    }
}
