/*
 * Opens web links through Application.OpenURL; GoToMoreGames always opens the Android developer
 * link, whatever the platform.
 */
using UnityEngine;
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public class GoToLink : MonoBehaviour
{
	AchievementHelper achievementHelper;

	[Header("More Games")]
	[SerializeField] string iOSCompanyLink = string.Empty;
	/// <summary>
	/// Serialized, so a value set in the Inspector replaces this default.
	/// </summary>
	[SerializeField] string androidCompanyLink = "https://play.google.com/store/apps/developer?id=Example%20Studio";

	public void OpenLink(string link)
	{
		Application.OpenURL(link);
	}

	public void GoToMoreGames()
    {
		OpenLink(androidCompanyLink);
    }
}
