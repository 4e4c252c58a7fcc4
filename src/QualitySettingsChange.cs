/*
 * Applies the quality level saved in PlayerPrefs at Start, and lets the UI step the level up or
 * down, saving each new level.
 */
using UnityEngine;
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public class QualitySettingsChange : MonoBehaviour
{
    private void Start()
    {
        // With no saved key, GetInt returns 0, which selects the first quality level.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualityLevel"));
    }

    public void IncreaseQuality()
    {
        QualitySettings.IncreaseLevel(true);
        // Stores the level reached, which Start applies at the next load.
        PlayerPrefs.SetInt("QualityLevel", QualitySettings.GetQualityLevel());
    }

    public void DecreaseQuality()
    {
        QualitySettings.DecreaseLevel(true);
        PlayerPrefs.SetInt("QualityLevel", QualitySettings.GetQualityLevel());
    }
}
