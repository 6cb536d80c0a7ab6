using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// A level-select button that opens scene level only when the previous level has a stored star
/// count of 1, 2 or 3. For example, level 3 checks the key "2star". A missing key reads as 0, which
/// turns the button's Image gray.
/// </summary>
public class menuLoader : MonoBehaviour {

	public Button Button;
	public bool thing;

	public int level;
    private void OnEnable()
    {
		Button.onClick.AddListener(ClickHandler); 
    }
    private void OnDisable()
    {
		Button.onClick.RemoveListener(ClickHandler);
    }
	private void ClickHandler(){
		if(PlayerPrefs.GetInt(System.Convert.ToString(level-1)+"star")==1 || 
		PlayerPrefs.GetInt(System.Convert.ToString(level-1)+"star")==2 || 
		PlayerPrefs.GetInt(System.Convert.ToString(level-1)+"star")==3){
            Application.LoadLevel(level);
		}
    }
	// Update is called once per frame
	void Update () {
		// The gray is never undone here, and a stored value outside 0 to 3 neither greys the
		// button nor lets it load.
		if(PlayerPrefs.GetInt(System.Convert.ToString(level-1)+"star")==0){
			gameObject.GetComponent<Image>().color = Color.gray;
		}
	}
}
