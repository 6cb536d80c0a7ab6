/*
 * Each frame whitens the star images to match the star count saved in PlayerPrefs for this level;
 * images are only ever set white, never reset.
 */
using UnityEngine;
using UnityEngine.UI;
public class starVnotL : MonoBehaviour
{
    public GameObject star;
    public GameObject starI;
    public GameObject starII;
    public int level;
    // Update is called once per frame
    void Update()
    {
        // Level 4 reads key "4star"; a stored 2 whitens star and starI only.
        if (PlayerPrefs.GetInt(System.Convert.ToString(level) + "star") > 0)
        {
            star.GetComponent<Image>().color = Color.white;
        }
        if (PlayerPrefs.GetInt(System.Convert.ToString(level) + "star") > 1)
        {
            starI.GetComponent<Image>().color = Color.white;
        }
        if (PlayerPrefs.GetInt(System.Convert.ToString(level) + "star") > 2)
        {
            starII.GetComponent<Image>().color = Color.white;
        }
    }
}
