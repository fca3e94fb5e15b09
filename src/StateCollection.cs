using UnityEngine;
using UnityEngine.UI;

public class StateCollection : Process
{
    public GameObject Pannel;
    public Texture2D[] Skin;

    // Start is called before the first frame update
    void Start()
    {
        iTween.MoveFrom(Pannel, iTween.Hash("y", Pannel.transform.position.y - 25, "easeType", "easeOutBounce", "time", .5f));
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


    public void SkinSelection()
    {

    }
}
