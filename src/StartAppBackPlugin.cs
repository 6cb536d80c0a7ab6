using StartApp;
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {

    // Use this for initialization
    void Start () {
        StartAppWrapper.loadAd();
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // When onBackPressed returns false, the back key quits the app instead.
            if (!StartAppWrapper.onBackPressed(gameObject.name)) {
                exit();
            }
        }
    }

    void exit()
    {
        Application.Quit();
    }
}
