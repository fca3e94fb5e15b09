using System.Linq;
using UnityEngine;
using Xunit;
using static GameScene;

// The game keeps static state (StateMachine.Instance, StatePlay's flags, Data), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game from the example's scene, as the start does, and reads what it shows.</summary>
public static class Launch
{
    public static void Game()
    {
        Host.Reset();
        StatePlay.Verify = true;
        StatePlay.audioplay = false;
        StatePlay.CurrentLevel = 0;
        GameScene.Load();
        Host.Frame();
    }

    public static void AssertShown(StateMachine.STATE state) => Assert.Equal(new[] { state }, Shown());

    /// <summary>Shows the screen and runs a frame, so that its Start has run.</summary>
    public static void Show(StateMachine.STATE state)
    {
        StateMachine.Instance.SetState(state);
        Host.Frame();
    }

    /// <summary>Plays the level from the level select: the play screen with its Start run.</summary>
    public static StatePlay Play(int level)
    {
        StateMachine.Instance.SetState(StateMachine.STATE.LEVEL);
        StatePlay.CurrentLevel = level;
        Show(StateMachine.STATE.PLAY);
        return Screen<StatePlay>();
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static GameObject[] Donuts() => Screen<StatePlay>().Arena.GetChild(0).gameObject.GetComponentsInChildren<Donut>().Select(d => d.gameObject).ToArray();

    /// <summary>The physics engine's part: the donut enters the named trigger zone.</summary>
    public static void Enter(GameObject donut, string zone) => donut.SendMessage("OnTriggerEnter", Find(zone).GetComponent<Collider>());

    public static void Hit(GameObject target, GameObject other) => target.SendMessage("OnCollisionEnter", new Collision(other));
}
