using UnityEngine;
using UnityEngine.UI;

public class blockScript1 : MonoBehaviour {

	public float i;

	// Update is called once per frame
	void Update () {
        // Destroys this object about ten seconds after it appears.
        i = i + Time.deltaTime;

		if(i>10){
			Destroy(gameObject);
		}
	}
}
