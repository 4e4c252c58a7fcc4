/*
 * Pulses the image's alpha between 0 and alphaLimit in an endless coroutine, keeping its colour
 * channels; flashSpeed scales how fast the alpha rises and falls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public class FlashSprite : MonoBehaviour 
{
	[SerializeField] private Image flashImage;
	[SerializeField] private float flashSpeed = 1;
	[SerializeField] private float alphaLimit = 0.5f;

	private void Start()
	{
		StartCoroutine(Flash());
	}

	private void OnEnable()
	{
		StartCoroutine(Flash());
	}
	
	private IEnumerator Flash()
	{
		while(true)
		{
			// Alpha comes from Time.time, so it follows the clock rather than the time the loop
			// started.
			flashImage.color = new Color(flashImage.color.r, flashImage.color.g, flashImage.color.b, Mathf.PingPong(Time.time * flashSpeed, alphaLimit));
			yield return null;
		}
	}
}
