/*
 * Drives the title screen. Each enable starts the menu sounds unless they are flagged as already
 * playing, the first Start drops the top part into place with a bounce, and each button switches
 * the state machine to another screen.
 */
using Dreamteck.Splines;
using UnityEngine;

public class StateTitle : Process
{
    [SerializeField] private GameObject TopPart;

    [SerializeField] private GameObject BottomPart;

    [SerializeField] private GameObject MovingPart;
    public float duration;
    public AudioSource MenuSounds;
    public bool playingsound;

    void OnEnable()
    {
        // The playingsound flag keeps re-enables from restarting the sounds; only OnClickSettings
        // clears it.
        if (playingsound == false)
        {
            MenuSounds.Play();
            playingsound = true;
        }
    }
    void Start()
    {
        // TopPart starts 25 units above its placed height and bounces down over duration seconds;
        // since Start runs once, this plays only on the first showing.
        iTween.MoveFrom(TopPart, iTween.Hash(
            "y",TopPart.transform.position.y+25,
            "easeType",iTween.EaseType.easeOutBounce,
            "time",duration
            ));
            
    }


        // Update is called once per frame
        void Update()
    {
        
    }
    public void OnClickGameMode()
    {
        Debug.Log("On clique sur GameMode");
        StateMachine.Instance.SetState(StateMachine.STATE.MENU);
    }
    public void OnClickSettings()
    {

        // Stopping the sounds and clearing the flag here means the next enable of this screen
        // starts them again.
        MenuSounds.Stop();
        playingsound = false;
        Debug.Log("On clique sur Settings");
        StateMachine.Instance.SetState(StateMachine.STATE.SETTINGS);

    }
    public void OnClickCollectibles()
    {
        Debug.Log("On clique sur Collectibles");
        StateMachine.Instance.SetState(StateMachine.STATE.COLLECTIBLES);
    }
    public void OnClickCredits()
    {
        Debug.Log("On clique sur Credits");
        StateMachine.Instance.SetState(StateMachine.STATE.CREDITS);
    }
}
