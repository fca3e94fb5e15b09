/*
 * Spins the object around axe in world space at a per-instance random rate between speedMin and
 * speedMax degrees per second, scaled by coef.
 */
using UnityEngine;

public class RotateMe : MonoBehaviour
{
    public float speedMin = 20;
    public float speedMax = 40;
    public float coef = 1;
    public Vector3 axe = Vector3.up;

    private float speed;

    void Start()
    {
        speed = Random.Range(speedMin, speedMax);
    }

    void Update()
    {
        transform.Rotate(axe, coef * speed * Time.deltaTime, Space.World);
    }
}
