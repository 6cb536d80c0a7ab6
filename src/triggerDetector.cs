/*
 * Records whatever 3D collider last entered this trigger, clearing both fields when any collider
 * exits.
 */
using UnityEngine;
public class triggerDetector : MonoBehaviour
{
    public bool collisia;
    public GameObject collisiaO;
    void OnTriggerEnter(Collider coll)
    {
        collisiaO = coll.gameObject;
        collisia = true;
    }
    void OnTriggerExit(Collider coll)
    {
        collisiaO = null;
        collisia = false;
    }

}
