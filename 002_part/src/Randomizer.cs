/*
 * Produces a slowly wandering float. Every ChangeTimeMin to ChangeTimeMax seconds, Update picks a
 * new target and approach speed, and GetValue returns the smoothed value.
 */
using UnityEngine;

[System.Serializable]
public class Randomizer
{
    public float ChangeTimeMin;
    public float ChangeTimeMax;
    public float ChangeValueMin;
    public float ChangeValueMax;
    public float ChangeSpeedMin;
    public float ChangeSpeedMax;

    float timer = 0;
    float change_speed = 0;
    float value = 0;
    float value_target = 0;
    float timer_rozgladania = 0;

    Randomizer()
    {
        value = ChangeValueMin;
        timer = ChangeTimeMax;
    }

    public void Update()
    {
        // Covers the fraction change_speed of the gap each frame, so the approach rate depends on
        // frame rate; before the first timer expiry change_speed is 0 and value stays put.
        value = Mathf.Lerp(value, value_target, change_speed);
        timer -= Time.deltaTime;
        if (timer < 0)
        {
            value_target = Random.Range(ChangeValueMin, ChangeValueMax);
            change_speed = Random.Range(ChangeSpeedMin, ChangeSpeedMax);
            timer = Random.Range(ChangeTimeMin, ChangeTimeMax);
            // Negative targets are held half as long, e.g. a 3 s draw becomes 1.5 s.
            if (value_target < 0)
            {
                timer /= 2;
            }
        }
    }

    public float GetValue()
    {
        return value;
    }
}
