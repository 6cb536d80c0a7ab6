/*
 * Lights up to three star images in white according to the star count saved for the current
 * scene's build index. For example, a stored 2 lights star and starI. Stars are never turned back
 * to another color here.
 */
using UnityEngine;
using UnityEngine.UI;



public class starViever : MonoBehaviour {

	public GameObject star;
	public GameObject starI;
	public GameObject starII;
	public int level;
	// Update is called once per frame
	void Update () {
	
		if(PlayerPrefs.GetInt(System.Convert.ToString(Application.loadedLevel)+"star")>0){
			star.GetComponent<Image>().color=Color.white;	
		}
		if(PlayerPrefs.GetInt(System.Convert.ToString(Application.loadedLevel)+"star")>1){
			starI.GetComponent<Image>().color=Color.white;	
		}
		if(PlayerPrefs.GetInt(System.Convert.ToString(Application.loadedLevel)+"star")>2){
			starII.GetComponent<Image>().color=Color.white;	
		}
	}
}
