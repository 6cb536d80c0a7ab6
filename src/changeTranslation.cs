/*
 * Saves the language picked with the eng or rus buttons under the "translation" key, which
 * textTranslator reads. With destroyble set, the picker removes itself at start if a language is
 * already stored, and again as soon as a choice is made.
 */
using UnityEngine;
using UnityEngine.UI;

public class changeTranslation : MonoBehaviour {
    
    public GameObject eng;
    public GameObject rus;
    public bool destroyble;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetString("translation")=="eng" || PlayerPrefs.GetString("translation")=="rus"){
			if(destroyble)
            Destroy(gameObject);
		}
	}
	// Update is called once per frame
	void Update () {
        if (eng.GetComponent<buttonDetect>().thing == true){
			PlayerPrefs.SetString("translation","eng");
			PlayerPrefs.Save();
			if(destroyble)
            Destroy(gameObject);
		}
        // Destroy only takes effect after the frame, so both checks still run. If both buttons
        // have latched, "rus" is written last; without destroyble, it is written again every
        // frame.
        if (rus.GetComponent<buttonDetect>().thing == true){
			PlayerPrefs.SetString("translation","rus");
			PlayerPrefs.Save();
			if(destroyble)
            Destroy(gameObject);
		}
	}
}
