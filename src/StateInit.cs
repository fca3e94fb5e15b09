/*
 * Splash screen. Start scales in the logo and play button, slides and spins the donut and three
 * caps into place, then increments and saves Data's currentLevel. Pressing start lifts and shrinks
 * the crunch object, then switches to the title state after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class StateInit : Process
{
    [SerializeField] GameObject Logo;
    [SerializeField] GameObject Donut;
    [SerializeField] GameObject Play;
    [SerializeField] GameObject Caps1;
    [SerializeField] GameObject Caps2;
    [SerializeField] GameObject Caps3;
    [SerializeField] private GameObject background;
    [SerializeField] private GameObject crunch;
    

    public float duration = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        // Both pop in after duration seconds; with the default 0.5, they finish at 1 s.
        iTween.ScaleFrom(Logo, iTween.Hash("scale", Vector3.zero, "delay", duration, "time", .5f, "easetype", "easeOutBounce"));
        iTween.ScaleFrom(Play, iTween.Hash("scale", Vector3.zero, "delay", duration, "time", .5f, "easetype", "easeOutBounce"));

        iTween.MoveFrom(Donut, iTween.Hash("y", Donut.transform.position.y + 25, "easeType", "easeOutQuart", "time", .7f));
        iTween.MoveFrom(Caps1, iTween.Hash("y", Caps1.transform.position.y + 25, "easeType", "easeOutQuart", "time", .9f));
        // Caps2 and Caps3 come from below, while the donut and Caps1 come from above.
        iTween.MoveFrom(Caps2, iTween.Hash("y", Caps2.transform.position.y - 25, "easeType", "easeOutQuart", "time", .7f));
        iTween.MoveFrom(Caps3, iTween.Hash("y", Caps3.transform.position.y - 25, "easeType", "easeOutQuart", "time", .9f));

       

        iTween.RotateFrom(Caps3, iTween.Hash("z", Caps3.transform.eulerAngles.z - 250, "easeType", "easeOutQuart", "time", 2f));
        iTween.RotateFrom(Donut, iTween.Hash("z", Donut.transform.eulerAngles.z + 250, "easeType", "easeOutQuart", "time", 5f));
        iTween.RotateFrom(Caps1, iTween.Hash("z", Caps1.transform.eulerAngles.z +100, "easeType", "easeOutQuart", "time", 3f));

        Debug.Log("currentLevel = " + Data.Instance.currentLevel);
        // The counter rises every time this screen starts, and Save rewrites the whole Data file.
        Data.Instance.currentLevel++;
        Data.Instance.Save();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickStart()
    {
        iTween.MoveTo(crunch, iTween.Hash("y", crunch.transform.position.y + 4, "easeType", "easeOutQuint", "time", 0.5));
        // The shrink waits duration, so with 0.5 it ends at 1 s, before NextScreen runs at 1.5 s.
        iTween.ScaleTo(crunch, iTween.Hash("scale", Vector3.zero, "delay", duration, "time", .5f, "easetype", "easeInBounce"));
        // Invoke finds the method by its name, so NextScreen must keep that name.
        Invoke("NextScreen", 1.5f);
    }

    private void NextScreen()
    {
        Debug.Log("On clique sur start");
       StateMachine.Instance.SetState(StateMachine.STATE.TITLE);

    }
}
