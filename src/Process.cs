using UnityEngine;

public class Process : MonoBehaviour
{
    public StateMachine.STATE State;

    public void Awake()
    {
        GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
