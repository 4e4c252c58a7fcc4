using UnityEngine;

/// <summary>
/// The game's own full-screen ad. Each showing is logged as an impression and each click as a click
/// for the house-ad tracking server.
/// </summary>
public class HouseAds : MonoBehaviour {

	public static bool hasPlayedOnce;
	public static bool isShowing;

	[SerializeField]
	private GameObject adQuad;
	[SerializeField]
	private string slotRef;
	[SerializeField]
	private int slotUpdateTime;
	[SerializeField]
	private string adLink;

	// ----------------------

	public void ActivateAd(){
		adQuad.SetActive(true);
		isShowing = true;
		HouseAdsTrackingServerInterface.Instance.AddImpressionData(slotRef, slotUpdateTime);
	}

	public void ClickAd(){
		if(isShowing){
			HouseAdsTrackingServerInterface.Instance.AddClicksData(slotRef, slotUpdateTime);
			Application.OpenURL(adLink);
		}
	}

	public void CloseAd(){
		adQuad.SetActive(false);
		isShowing = false;
	}
}
