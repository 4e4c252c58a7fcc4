/*
 * Adds ". " to the assigned Text every 0.3 seconds while that text's object stays active in the
 * hierarchy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

// Attach this to the same object as Text Component. 
public class LoadingHelper : MonoBehaviour
{
	[SerializeField] private Text dotsText;

    private void Start()
	{
		StartCoroutine(LoadingDots());
	}
	private IEnumerator LoadingDots()
	{
		while (dotsText.gameObject.activeInHierarchy)
		{
			// Six characters means three dots, so the text clears and grows back from one dot.
			if (dotsText.text.Length >= 6)
			{
				dotsText.text = string.Empty;
			}

			dotsText.text += ". ";
			yield return new WaitForSeconds(0.3f);
		}
	}
}
