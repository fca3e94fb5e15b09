using UnityEngine;

public class StateMenu : Process
{

    [SerializeField] private GameObject Donut;
    public float duration = 1f;
  
    public AudioSource MenuSounds;

    public StateTitle title;

    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {

    }

    

    public void OnClickLevel()
    {
        title.playingsound = false;

        MenuSounds.Stop();
        Debug.Log("On clique sur level");
        StateMachine.Instance.SetState(StateMachine.STATE.LEVEL);
    }



    public void OnClickQuit()
    {
        Debug.Log("On clique sur quit");
        StateMachine.Instance.SetState(StateMachine.STATE.TITLE);
    }

}
