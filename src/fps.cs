/*
 * Shows the average frame rate on FpsText, refreshed about once every pollingTime seconds.
 */
using TMPro;
using UnityEngine;

public class fps : MonoBehaviour
{
    public TextMeshProUGUI FpsText;

    private float pollingTime = 1f;

    private float time;
    private int frameCount;
    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;

        frameCount++;
        if (time >= pollingTime)
        {
            int frameRate = Mathf.RoundToInt(frameCount / time);
            FpsText.text = frameRate.ToString() + " FPS";

            // Subtracting instead of zeroing carries the overshoot forward. For example, 60 frames
            // in 1.02 s shows 59 FPS, and the next window starts at 0.02.
            time -= pollingTime;
            frameCount = 0;
        }
    }
}
