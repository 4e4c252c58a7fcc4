/*
 * Counts frames every Update and, four times a second, turns the count into a frames-per-second
 * value shown in the assigned Text.
 */
using UnityEngine;
using UnityEngine.UI;

// Script to show FPS. Attach to Canvas.
public class FPSCounter : MonoBehaviour
{
    int frameCount;
    float nextUpdate;
    float fps = 0;
    [SerializeField] Text fpsText;

    float updateRate = 4;  // 4 updates per sec.

    void Start()
    {
        nextUpdate = Time.time;
    }

    void Update()
    {
        frameCount++;
        if (Time.time > nextUpdate)
        {
            nextUpdate += 1 / updateRate;
            // Frames in a quarter second times 4; for example, 15 frames gives 60.
            fps = frameCount * updateRate;
            frameCount = 0;
            fpsText.text = "FPS: " + fps;
        }
    }
}
