/*
 * Pulses a Text's font size between its starting size and newFontSize for pulseDuration seconds,
 * in a coroutine the caller starts, then restores the starting size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public class PulseText : MonoBehaviour
{
    Text textComponent;

    void Start()
    {
        textComponent = GetComponent<Text>();
    }

    public IEnumerator PulseIt(float pulseDuration, float newFontSize, float speed)
    {
        float timer = 0;
        float originalSize = textComponent.fontSize;
        float newSize = originalSize;

        while (timer < pulseDuration)
        {
            // PingPong runs from 0 to the size gap and back; for example, going from 20 toward 30
            // at speed 20, the size peaks at 30 after half a second.
            newSize = originalSize + Mathf.PingPong(timer * speed, newFontSize - originalSize);
            textComponent.fontSize = Mathf.RoundToInt(newSize);

            timer += Time.deltaTime;
            yield return null;
        }

        textComponent.fontSize = Mathf.RoundToInt(originalSize);
    }
}
