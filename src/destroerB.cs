/*
 * Destroys the assigned destroyObject when Button is clicked; the listener is attached only while
 * this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class destroerB : MonoBehaviour {

	public GameObject destroyObject;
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
        Destroy(destroyObject);
    }
}
