/*
 * Level selection screen. Each time it is enabled, it clears the cell container and builds one
 * CelluleLevel per entry of completed, passing the index and the finished flag. Escape or the quit
 * button returns to the menu.
 */
using UnityEngine;

using Random = UnityEngine.Random;

public class StateLevel : Process
{
  public bool[] completed = new bool[10];
  public CelluleLevel cellLevelPrefab;
  public Transform cellContent;
  
  private void OnEnable()
  {
   foreach(Transform tr in cellContent)
   {
    // Destroy takes effect at the end of the frame, so old and new cells exist together briefly.
    Destroy(tr.gameObject);
   }

   for(int i = 0; i < completed.Length; i++)
   {
    var inst = Instantiate(cellLevelPrefab, cellContent);
    inst.Refresh(i, completed[i]);
   }
  }


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickQuit() ;

        }
    }


    public void OnClickQuit()
    {
        Debug.Log("On clique sur Quit");
        StateMachine.Instance.SetState(StateMachine.STATE.MENU);
    }


    public void OnClickLevel()
    {
        Debug.Log("On clique sur un niveau");
        StateMachine.Instance.SetState(StateMachine.STATE.PLAY);
    }
}
