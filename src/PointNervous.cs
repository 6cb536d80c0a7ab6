using UnityEngine;

public class PointNervous : MonoBehaviour
{
    public GameObject quakeObject;
    public float nervous;

    // Update is called once per frame
    void Update()
    {
        // Once QuakeLevel exceeds nervous, the Rigidbody2D is removed for good; nothing here
        // restores it.
        if (quakeObject.GetComponent<earthQuakeScript>().QuakeLevel>nervous) Destroy(gameObject.GetComponent<Rigidbody2D>());
    }
}
