using UnityEngine;

public class StateCredits : Process
{

    // Start is called before the first frame update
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
    }
}
