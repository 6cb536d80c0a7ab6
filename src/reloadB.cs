/*
 * Reloads the current scene by its build index when Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class reloadB : MonoBehaviour {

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
        Application.LoadLevel(Application.loadedLevel);
    }
	
}
