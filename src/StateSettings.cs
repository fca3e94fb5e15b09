/*
 * Handles the settings screen. Quitting returns to the title and stops the music, one button
 * toggles the volume, another only returns to the title, and the music buttons pick a clip by
 * index.
 */
using Dreamteck.Splines;
using UnityEngine;

public class StateSettings : Process
{
  

    public AudioSource audiosource;
    public AudioClip[] musicSd;
    public GameObject On;
    public GameObject Off;

    public bool muted;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnClickQuit()
    {
        Debug.Log("On clique sur quit");
        StateMachine.Instance.SetState(StateMachine.STATE.TITLE);
        audiosource.Stop();
    }
    public void OnClickMute()
    {
        // The flag flips first: when it becomes false, Off is shown and the volume drops to 0;
        // when it becomes true, On is shown and the volume is 0.1.
        muted = !muted;
        if (muted == false)
        {
            Off.SetActive(true);
            On.SetActive(false);
            audiosource.volume = 0f;


        }
        else
        {
            Off.SetActive(false);
            On.SetActive(true);
            audiosource.volume = 0.1f;
        }
        Debug.Log("On clique sur Mute");
    }
    public void OnClickVibration()
    {
        Debug.Log("On clique sur Vibration");
        StateMachine.Instance.SetState(StateMachine.STATE.TITLE);

    }

    public void OnClickMusic(int number)
    {
        // The number must be a valid index into musicSd.
        audiosource.clip = musicSd[number];
        audiosource.Play();
        Debug.Log("now playing");
    }
}
