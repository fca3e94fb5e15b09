/*
 * Swings the object along axe around its start position, following a sine wave. For example, size
 * 2 sweeps between two axe lengths on either side of the start.
 */
using UnityEngine;

public class MoveMe : MonoBehaviour
{
    public float size = 1;
    public float speed = 1;
    public Vector3 axe = Vector3.up;

    private Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.localPosition;
    }

    void Update()
    {
        transform.localPosition = startPosition + axe * (size * Mathf.Sin(Time.time * speed));
    }
}
