/*
 * Shows rusText or engText in the attached Text, depending on the saved "translation" preference.
 * The translation field remembers which language was last applied, so the text is rewritten only
 * when the preference changes; any other stored value leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class textTranslator : MonoBehaviour {
    public string rusText;
    public string engText;
    public string translation;
    // Update is called once per frame
    void Update () {

        if (PlayerPrefs.GetString("translation")=="rus" && translation != "rus") {
            gameObject.GetComponent<Text>().text = rusText;
            translation = "rus";
        }
        else if (PlayerPrefs.GetString("translation") == "eng" && translation != "eng"){
            gameObject.GetComponent<Text>().text = engText;
            translation = "eng";
        }
        
    }
}
