/*
 * Each frame, A saves a screenshot to the first unused numbered file in Screenshots, Q toggles the
 * menus object, and a showing banner advert is hidden.
 */
using UnityEngine;
using System.IO;


public class ScreenShotUtility : MonoBehaviour {

    static int index = 0;

    [SerializeField]
    GameObject menus;

	// Update is called once per frame
	void Update () {
	    
        if (Input.GetKeyDown(KeyCode.A))
        {
            // The static index persists, so the search resumes from the last number; with files 0
            // and 1 present, it saves Screenshot-2.
            while (System.IO.File.Exists("Screenshots/" + "Screenshot-" + index + ".png"))
            {
                index++;
            }

            Application.CaptureScreenshot("Screenshots/" + "Screenshot-" + index + ".png");
        }

        if(Input.GetKeyDown(KeyCode.Q))
        {
            menus.SetActive(!menus.activeInHierarchy);
        }

        if (AVAdMobManager.Instance.IsAdvertShowing())
            AVAdMobManager.Instance.HideBanner();
	}
}
