/*
 * Every delay plus up to one extra random second, it punches the object's rotation about forward.
 * The alarm starts at -1, so the first punch fires immediately.
 */
using UnityEngine;

public class PunchMe : MonoBehaviour
{
    public float delay = 2;
    public float strenght = 30;

    private float alarm = -1;

    void Start()
    {
        transform.rotation = Quaternion.identity;
    }

    void Update()
    {
        if (alarm < Time.time)
        {
            iTween.PunchRotation(gameObject, Vector3.forward * strenght, 1f);
            alarm = Time.time + delay + Random.value;
        }
    }
}
