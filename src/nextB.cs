/*
 * Loads the scene with the next build index after the current one when Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class nextB : MonoBehaviour {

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
        Application.LoadLevel(Application.loadedLevel+1);
    }
	
}
