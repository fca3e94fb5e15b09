/*
 * Reacts to the caps hitting cookie or pie objects. The collision tag picks a coroutine that plays
 * sounds on two audio sources, pops a splash object in with an iTween bounce, then hides it after
 * a wait. Both coroutines share playingsound, so the first source only starts a new clip when no
 * impact is already marked as playing. The second source is restarted on every hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Caps : MonoBehaviour
{
    public GameObject crunchy;
    public GameObject sticky;
    public AudioSource sfxSource;
    public AudioSource sfxSource2;
    public AudioClip stickySFX;
    public AudioClip crunchySFX;
    public AudioClip boom;
    public AudioClip stick;
    public AudioClip bounce;
    /// <summary>
    /// Cleared at the end of whichever impact coroutine finishes.
    /// </summary>
    public bool playingsound;

    // Start is called before the first frame update
    void Start()
    {

    }
    

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision other)
    {


        if (other.gameObject.tag == "Cookie")
        {
            StartCoroutine("OnImpactCookie");
            Debug.Log("cookie");
        }

        if (other.gameObject.tag == "Pie")
        {

            StartCoroutine("OnImpactPie");
        }
    }
    public  IEnumerator OnImpactCookie()
    {
        if (!playingsound)
        {
            sfxSource.clip = crunchySFX;
            sfxSource.Play();
            playingsound = true;
        }

       
        sfxSource2.clip = boom;
        sfxSource2.Play();
        Debug.Log("boom cookie");
        crunchy.SetActive(true);
        // The scale grows from zero starting 0.5 s after the hit and ends at 1 s, inside the 2 s
        // the object stays active.
        iTween.ScaleFrom(crunchy, iTween.Hash("scale", Vector3.zero, "delay", 0.5f, "time", 0.5f, "easetype", "easeOutBounce"));
        yield return new WaitForSeconds(2);
        crunchy.SetActive(false);
        playingsound = false;
    }


    public  IEnumerator OnImpactPie()
    {
        sfxSource2.clip = stick;
        sfxSource2.Play();
        
        if (!playingsound)
        {
            sfxSource.clip = stickySFX;
            sfxSource.Play();
            playingsound = true;
        }
        sticky.SetActive(true);

        iTween.ScaleFrom(sticky, iTween.Hash("scale", Vector3.zero, "delay", 0.5f, "time", 0.5f, "easetype", "easeOutBounce"));
        yield return new WaitForSeconds(1);
        sticky.SetActive(false);
        playingsound = false;
    }
}
