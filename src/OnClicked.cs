/*
 * A skin button. Clicking an unlocked one wobbles it, puts its texture on the caps material and
 * whitens the button image, and every click sets IsClicked. Update clears IsClicked once the alarm
 * time has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnClicked : MonoBehaviour
{
    public float delay = 2f;
    public float strenght = 30f;
    float alarm = -1;
    public bool IsClicked;
    public Button capsBtn;
    public GameObject caps;
    public StatePlay.SKIN Skin;
    public Texture2D capsTexture;
    public bool isUnlocked;
    // Start is called before the first frame update

    void Start()
    {
        transform.rotation = Quaternion.identity;
    }

    // Update is called once per frame
    void Update()
    {
        if (alarm < Time.time && IsClicked == true)
        {
            // The next alarm falls between delay and delay plus one second ahead; for example, a
            // delay of 2 at time 10 gives an alarm between 12 and 13.
            alarm = Time.time + delay + Random.value;
            IsClicked = false;
        }
    }

    public void Clicked()
    {
        if (isUnlocked)
        {
            iTween.PunchRotation(gameObject, Vector3.forward * strenght, 1f);


            caps.GetComponent<Renderer>().material.SetTexture("_MainTex", capsTexture);
            capsBtn.image.color = Color.white;
        }

        IsClicked = true;
    }
}
