/*
 * Camera shake. Another script sets start; Update clears it and runs Shaking, which moves the
 * camera to random points inside a sphere whose radius the curve gives over duration, then
 * restores the start position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shake : MonoBehaviour
{
    public float duration = 1F;
    public bool start;
    public AnimationCurve curve;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            start = false;
            StartCoroutine(Shaking());
        }
    }

    public IEnumerator Shaking()
    {
        Vector3 startPosition = transform.position;
        float elapsedTime = 0f;
        while (elapsedTime < duration)

        {
            elapsedTime += Time.deltaTime;
            // The curve is sampled on normalised time; for example, 0.5 s into a 1 s shake samples
            // it at 0.5.
            float strength = curve.Evaluate(elapsedTime / duration);
            transform.position = startPosition + Random.insideUnitSphere * strength;
            yield return null;
        }
        transform.position = startPosition;
    }
}
