/*
 * Spawns falling blocks while the quake object's QuakeLevel exceeds nervous. A counter i grows by
 * deltaTime times speed times QuakeLevel, so a stronger quake reaches period sooner: with speed 1,
 * QuakeLevel 4 and period 8, a block appears after 2 seconds. Each spawn copies blockP at this
 * position with a random uniform scale, draws a new period and resets i. If the new period is 5 or
 * less, massGenerator also drops a stacked burst.
 */
using UnityEngine;
using UnityEngine.UI;

public class blocksGenerator : MonoBehaviour {

    public GameObject blockP;
    public GameObject blockT;
    public GameObject quakeObject;
    public float minScale;
    public float maxScale;
    public float minPeriod;
    public float maxPeriod;
    public float i;
    public float period;
    public float speed;
    public float nervous;
	// Update is called once per frame
	void Update () {
        // With period still at 0, the first frame above nervous skips counting and spawns at once.
        if (i < period && quakeObject.GetComponent<earthQuakeScript>().QuakeLevel > nervous)
        {
            i = i + Time.deltaTime*speed*quakeObject.GetComponent<earthQuakeScript>().QuakeLevel;
        }

        else if (quakeObject.GetComponent<earthQuakeScript>().QuakeLevel > nervous)
        { 
            blockT = Instantiate(blockP);
            blockT.transform.position = transform.position;
            float r = Random.Range(minScale, maxScale);
            blockT.transform.localScale = new Vector3(r, r, 1);
            period = Random.Range(minPeriod, maxPeriod);
            i = 0;
            if (period <= 5){
                massGenerator(blockP, gameObject, minScale, maxScale);
            }
        }
	}
    public static void massGenerator(GameObject blockP, GameObject gameObject, float minScale, float maxScale) {
        // With int arguments Random.Range excludes the maximum, so the burst holds 4 to 11 blocks.
        float a = Random.Range(4, 12);
        for (int i = 0; i < a; i++) {
            GameObject blockT = Instantiate(blockP);
            blockT.transform.position = new Vector3(
                gameObject.transform.position.x,
                gameObject.transform.position.y + i / 2,
                gameObject.transform.position.z);
            // Burst blocks may scale up to twice maxScale, larger than single spawns.
            float r = Random.Range(minScale, maxScale* 2);
            blockT.transform.localScale = new Vector3(r, r, 1);
        }
    }
}
