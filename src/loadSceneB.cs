/*
 * Loads the scene whose build index is level when Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class loadSceneB : MonoBehaviour {

	public Button Button;
	public int level;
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
        Application.LoadLevel(level);
    }
	
}
