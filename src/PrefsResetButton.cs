/*
 * Deletes every PlayerPrefs key and saves the emptied store when the assigned Button is clicked,
 * so saved star counts and the chosen language are cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PrefsResetButton : MonoBehaviour {

	public Button Button;
	public bool thing;
    private void OnEnable()
    {
		Button.onClick.AddListener(ClickHandler);
    }
    private void OnDisable()
    {
		Button.onClick.RemoveListener(ClickHandler);
    }
	private void ClickHandler(){
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
}
