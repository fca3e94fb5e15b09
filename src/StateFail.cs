/*
 * Fail screen. On start the two donuts drop in from 25 units above and the bill from 35, and its
 * buttons either restart play or return to the level list.
 */
using UnityEngine;
using UnityEngine.UI;

public class StateFail : Process
{
    public GameObject donut1;
    public GameObject donut2;
    public GameObject Bill;

    // Start is called before the first frame update
    void Start()
    {
        // MoveFrom starts at the offset and eases back, so the layout placed in the scene is where
        // things end up.
        iTween.MoveFrom(donut1, iTween.Hash("y", donut1.transform.position.y + 25, "easeType", "easeOutBounce", "time", .7f));
        iTween.MoveFrom(donut2, iTween.Hash("y", donut2.transform.position.y + 25, "easeType", "easeOutBounce", "time", .5f));
        iTween.MoveFrom(Bill, iTween.Hash("y", Bill.transform.position.y + 35, "easeType", "easeInOutSine", "time", .5f));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnRestart()
    {
        Debug.Log("On clique sur RESTART");
        StateMachine.Instance.SetState(StateMachine.STATE.PLAY);
    }



    public void OnQuit()
    {
        Debug.Log("On clique sur QUIT");
        StateMachine.Instance.SetState(StateMachine.STATE.LEVEL);
    }
}
