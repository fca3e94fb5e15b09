/*
 * One cell of the level grid. Refresh stores the index and shows either the completed or the empty
 * visual, and clicking hands the index to StatePlay before switching to play.
 */
using TMPro;
using UnityEngine;

public class CelluleLevel : MonoBehaviour
{
    public GameObject empty;
    public GameObject success;
    public GameObject star0;
    public GameObject star1;
    public GameObject star2;
    public TextMeshProUGUI levelname;
    private int levelIndex;

    private void Start()
    {

    }

    public void Refresh(int levelIndex, bool win)
    {
        this.levelIndex = levelIndex;
        if (win)
        {
            success.SetActive(true);
            empty.SetActive(false);
        }
        else
        {
            // Only unfinished cells get their number written; completed cells keep the prefab's
            // text.
            levelname.text = levelIndex.ToString();

            success.SetActive(false);
            empty.SetActive(true);

        }

    }

    public void OnClickPlay()
    {
        Debug.Log("on lance le level" + levelIndex);
        StatePlay.CurrentLevel = levelIndex;
        StateMachine.Instance.SetState(StateMachine.STATE.PLAY);

    }


}
