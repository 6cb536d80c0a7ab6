/*
 * Latches thing to true on the first click of Button; nothing here resets it, so readers such as
 * changeTranslation see it stay true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class buttonDetect : MonoBehaviour {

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
    private void ClickHandler()
    {
        thing = true;
    }
	void Update () {
	}
}
