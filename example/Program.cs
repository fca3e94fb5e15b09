// The start: loads the scene as the engine would, then plays one round as a player would click, printing which
// screen shows and the score at each step.
using UnityEngine;
using static GameScene;

public static class Program
{
    public static void Main()
    {
        GameScene.Load();
        Step("launch");
        // Runs 0.02 s frames until Time.time has moved on one second.
        Host.Run(1f);
        Screen<StateInit>().OnClickStart();
        Host.Run(1.6f);
        Step("start clicked");
        Screen<StateTitle>().OnClickGameMode();
        Host.Frame();
        Step("game mode clicked");
        Screen<StateMenu>().OnClickLevel();
        Host.Frame();
        Step("level clicked");
        var level = Screen<StateLevel>();
        level.cellContent.GetChild(0).GetComponent<CelluleLevel>().OnClickPlay();
        Host.Run(0.5f);
        Step("level 0 cell clicked");

        var play = Screen<StatePlay>();
        // The press and the release each get a frame of their own, since Input keeps them only for
        // the frame that follows.
        Host.HoldMouse(new Vector3(0, -8, 0));
        Host.Frame();
        Host.ReleaseMouse(new Vector3(0, -8, 0));
        Host.Frame();
        Debug.Log("sling shot: capsule velocity " + play.capsule.GetComponent<Rigidbody>().velocity);
        var donut = play.Arena.GetChild(0).gameObject.GetComponentsInChildren<Donut>()[0].gameObject;
        // Nothing simulates physics, so the hit is delivered by hand to both sides: first the
        // donut, then the capsule.
        donut.SendMessage("OnCollisionEnter", new Collision(play.capsule));
        play.capsule.SendMessage("OnCollisionEnter", new Collision(donut));
        Step("capsule hit a donut");
        // Level 0 asks for one strawberry donut with sprinkles. The donut therefore enters the
        // strawberry coulis zone, then the sprinkles prop.
        donut.SendMessage("OnTriggerEnter", GameObject.Find("Coulis").GetComponent<Collider>());
        donut.SendMessage("OnTriggerEnter", GameObject.Find("Pepite").GetComponent<Collider>());
        Host.Frame();
        Step("donut dressed with strawberry coulis and sprinkles");
        Host.Run(1f);
        Screen<StateVictory>().OnClickContinue();
        Host.Frame();
        Step("continue clicked");
        // Reads cell 0 again after the victory screen is closed.
        var cell = level.cellContent.GetChild(0).GetComponent<CelluleLevel>();
        Debug.Log("level 0 cell shows " + (cell.success.activeSelf ? "won" : "not won"));
    }

    static void Step(string what)
    {
        // The screens are listed by STATE in ProcessList order.
        Debug.Log($"[{what}] screen: {string.Join(", ", Shown())}, score: {Screen<StatePlay>().score}");
    }
}
