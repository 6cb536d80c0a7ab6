using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component; it has no per-frame or startup behaviour.
/// </summary>
public class birdGenerator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
