/*
 * Shows the victory screen. The first Start animates the title, caps button, five donuts and bill
 * into place. Every enable writes StatePlay's score into Total and rebuilds one objective cell for
 * each entry that StatePlay assigned to objectives. Both buttons punch the Play object, then
 * switch to level selection or collectibles.
 */
using Dreamteck.Splines;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class StateVictory : Process
{
    public StatePlay stPlay;
    public GameObject Victory;
    public GameObject CapsBtn;
    public GameObject Play;
    public TextMeshProUGUI Total;
    public CelluleObjectif CelluleObjectivePrefab;
    public Transform ObjectiveContent;

    public List<Level.Objective> objectives;

    public GameObject donut1;
    public GameObject donut2;
    public GameObject donut3;
    public GameObject donut4;
    public GameObject donut5;
    public GameObject Bill;

    /// <summary>
    /// Start runs once, so the intro animations play on the first victory only.
    /// </summary>
    void Start()
    {
        // Victory grows from zero scale after half a second, taking 0.2 seconds with a bounce.
        iTween.ScaleFrom(Victory, iTween.Hash(
            "scale", Vector3.zero,
            "delay", 0.5f,
            "time", 0.2f,
            "easetype", iTween.EaseType.easeOutBounce
            ));

        // Starts 200 degrees before its own angle.
        iTween.RotateFrom(CapsBtn, iTween.Hash(
            "z", CapsBtn.transform.eulerAngles.z - 200,
            "easeType", iTween.EaseType.easeOutQuart,
            "time", 2f

            ));

        // The caps button slides in from 25 units to the right in 0.9 seconds, so it arrives well
        // before its 2-second spin ends.
        iTween.MoveFrom(CapsBtn, iTween.Hash(
            "x", CapsBtn.transform.position.x + 25,
            "easeType", iTween.EaseType.easeOutQuart,
            "time", 0.9f

           ));

        //donuts
        iTween.MoveFrom(donut1, iTween.Hash(
            "y", donut1.transform.position.y + 35,
            "easeType", iTween.EaseType.easeOutBounce,
            "time", 0.5f

           ));
        // The donut drops take 0.5, 0.7, 0.8, 1 and 1.2 seconds, so the five land one after
        // another. The first two fall from 35 units up and the rest from 25.
        iTween.MoveFrom(donut2, iTween.Hash(
          "y", donut2.transform.position.y + 35,
          "easeType", iTween.EaseType.easeOutBounce,
          "time", 0.7f

         ));
        iTween.MoveFrom(donut3, iTween.Hash(
          "y", donut3.transform.position.y + 25,
          "easeType", iTween.EaseType.easeOutBounce,
          "time", 0.8f

         ));
        iTween.MoveFrom(donut4, iTween.Hash(
          "y", donut4.transform.position.y + 25,
          "easeType", iTween.EaseType.easeOutBounce,
          "time", 1f

         ));
        iTween.MoveFrom(donut5, iTween.Hash(
          "y", donut5.transform.position.y + 25,
          "easeType", iTween.EaseType.easeOutBounce,
          "time", 1.2f

         ));

        //bill 
        iTween.MoveFrom(Bill, iTween.Hash(
          "y", Bill.transform.position.y + 35,
          "easeType", iTween.EaseType.easeInOutSine,
          "time", 0.5f

         ));
        // On the first showing OnEnable has already run before Start, so the cells are built
        // twice, and the first set is only queued for destruction.
        RefreshObjectives();
    }

    /// <summary>
    /// Each enable shows this victory's total. The objectives list must already be assigned by
    /// StatePlay before this runs, or the loop has nothing to iterate.
    /// </summary>
    void OnEnable()
    {
        Total.text = stPlay.score.ToString();
        RefreshObjectives();
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickContinue()
    {
        iTween.PunchRotation(Play, Vector3.forward * 20, 1f);
        StateMachine.Instance.SetState(StateMachine.STATE.LEVEL);
    }
    public void OnClickCAPS()
    {
        iTween.PunchRotation(Play, Vector3.forward * 20, 1f);
        StateMachine.Instance.SetState(StateMachine.STATE.COLLECTIBLES);
    }

    void RefreshObjectives()
    {
        // The old cells are removed at the end of the frame, then one CelluleObjectif is created
        // for each objective, given its dessert and count, mirroring StatePlay's panel.
        foreach (Transform tr in ObjectiveContent)
        {
            Destroy(tr.gameObject);
        }

        foreach (Level.Objective o in objectives)
        {
            CelluleObjectif cell = Instantiate(CelluleObjectivePrefab, ObjectiveContent);
            cell.Init(o.Dessert, o.Count);
        }
    }
}
