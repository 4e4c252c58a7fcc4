using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public static class Utility
{
	/// <summary>
	/// Shows the object for length seconds of scaled time, then hides it; with Time.timeScale at 0
	/// it stays shown.
	/// </summary>
	public static IEnumerator ShowSplashImage(GameObject splashImage, float length)
    {
        float timer = 0;
        splashImage.SetActive(true);
        while (timer < length)
        {
            timer += Time.deltaTime;
            yield return null;
        }
        splashImage.SetActive(false);
    }

    // Return the float that isn't affected by the old vector's more influential axis, based on the direction vector.
    // newVector could use starting direction as original vector and current direction as directionVector.
    public static float ZeroOutVector(Vector3 originalVector, Vector3 directionVector)
    {
        // Weights each axis by the direction's size on it; original (3,2,5) with direction
        // (0,0,-1) returns 5.
        float newXValue = originalVector.x * Mathf.Abs(directionVector.x);
        float newYValue = originalVector.y * Mathf.Abs(directionVector.y);
        float newZValue = originalVector.z * Mathf.Abs(directionVector.z);

        // Could be zero.
        Vector3 newVector = new Vector3(newXValue, newYValue, newZValue);

        // Always favor x>z>y
        if (Mathf.Abs(newVector.x) > 0.01f)
        {
            return newVector.x;
        }
        else if (Mathf.Abs(newVector.z) > 0.01f)
        {
            return newVector.z;
        }
        else
        {
            // Returns y even when it is also near zero.
            return newVector.y;
        }
    }
}
