/*
 * Pulses a uniform scale around center. With the defaults (size 0.1, center 0.7), the scale moves
 * between 0.65 and 0.75.
 */
using UnityEngine;

public class ScaleMe : MonoBehaviour
{
    public float center = .7f;
    public float size = 0.1f;
    public float speed = 2;

    void FixedUpdate()
    {
        float s = Mathf.Sin(Time.time * speed) * 0.5f * size + center;
        transform.localScale = new Vector3(s, s, s);
    }
}
