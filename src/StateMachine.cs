/*
 * Switches screens by activating the Process objects whose State matches the current state and
 * deactivating the rest. Awake stores the instance and starts in INIT.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateMachine : MonoBehaviour
{
    [SerializeField] STATE currentstate;

    public List<Process> ProcessList;


    public static StateMachine Instance;
    public enum STATE
    {
        INIT,
        TITLE,
        SETTINGS,
        MENU,
        CREDITS,
        COLLECTIBLES,
        LEVEL,
        PLAY,
        VICTORY,
        FAIL,
        COUNT,
        INVALID
    }

    public void SetState(STATE newState)
    {

        currentstate = newState;

        foreach(Process pr in ProcessList)
        {
            // Processes sharing a state are all activated together.
            pr.gameObject.SetActive(pr.State == currentstate);
        }
    }

    private void Awake()
    {
        Instance = this;
        SetState(STATE.INIT);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
