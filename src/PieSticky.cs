/*
 * A pie that removes itself three seconds after the caps touches it; each such hit schedules
 * another destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PieSticky : MonoBehaviour
{
    public GameObject cream;

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Caps")
        {
            Destroy(gameObject, 3f);
        }
    }
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {

    }
    public IEnumerator destroy()
    {
        yield return new WaitForSeconds(2);
    }
}
