/*
 * Moves a UI text from a start to a target anchored position over a set duration, in a coroutine
 * the caller must start. It can optionally replace the text and fade the alpha. Awake caches the
 * Text and RectTransform that the coroutine writes to. At the end it snaps to the target position
 * and end alpha, and deactivates the object when that alpha is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

// attach this to the prefab version of your floaty text and call this function
public class FloatyText : MonoBehaviour
{
    Text textComponent;
    RectTransform rect;

    void Awake()
    {
        textComponent = GetComponent<Text>();
        rect = GetComponent<RectTransform>();
    }

    public IEnumerator FloatText(Vector3 startPosition, Vector3 targetPosition, float travelDuration, float startAlpha = 1, float endAlpha = 0, string text = null)
    {
        gameObject.SetActive(true);
        if (text != null)
        {
            textComponent.text = text;
        }

        bool shouldFade = !Mathf.Approximately(startAlpha, endAlpha);
        float fadeDistance = endAlpha - startAlpha;
        // The per-frame alpha step assumes 60 frames a second; for example, fading from 1 to 0
        // over 0.5 s steps by -1/30 each frame. At other frame rates, the final assignment sets
        // the exact end alpha.
        float fadeStep = fadeDistance / (travelDuration * 60);
        float newTransparency = startAlpha;
        float timer = 0;
        while (timer < travelDuration)
        {
            rect.anchoredPosition = Vector3.Lerp(startPosition, targetPosition, timer / travelDuration);

            if (shouldFade)
            {
                newTransparency += fadeStep;
                textComponent.color = new Color(textComponent.color.r, textComponent.color.g, textComponent.color.b, newTransparency);
            }

            timer += Time.deltaTime;
            yield return null;
        }

        rect.anchoredPosition = targetPosition;
		textComponent.color = new Color(textComponent.color.r, textComponent.color.g, textComponent.color.b, endAlpha);
        if (Mathf.Approximately(endAlpha, 0))
        {
            gameObject.SetActive(false);
        }
    }
}
