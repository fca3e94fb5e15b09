/*
 * Rocks the object about its local z axis by size/2 degrees either way, following a sine wave.
 */
using UnityEngine;

public class ShakeMe : MonoBehaviour
{
    public float size = 0.1f;
    public float speed = 2;

    void FixedUpdate()
    {
        float r = Mathf.Sin(Time.time * speed) * 0.5f * size;
        transform.localRotation = Quaternion.Euler(0, 0, r);
    }
}
