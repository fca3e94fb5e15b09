/*
 * Aims and launches the caps. While the left button is held, the mouse is projected into the
 * world, and if it lies between StatePlay's two bound markers on x and z, the caps follows it and
 * a line is drawn from the sling. On release the line ends and the caps gets a velocity change
 * from the sling-to-mouse offset. The first donut hit after a launch starts the score update.
 */
using UnityEngine;

public class SlingShot : MonoBehaviour
{
    StatePlay statePlay;
    public Rigidbody rb;
    public float power = 10f;

    public Vector3 minPower;
    public Vector3 maxPower;

    public Camera cam;
    public TrajectoryLine tl;
    public GameObject sling;
    Vector3 force;

    Vector3 startPoint;
    Vector3 endPoint;
    bool Isshooted;

    // Start is called before the first frame update
    void Start()
    {
        statePlay = FindObjectOfType<StatePlay>();
        tl = GetComponent<TrajectoryLine>();

    }

    // Update is called once per frame
    void Update()
    {
        // if click
        if (Input.GetMouseButton(0) == true)
        {
            Vector3 positionMouse = cam.ScreenToWorldPoint(Input.mousePosition);
            positionMouse.y = -1.3f;

            if (positionMouse.x > statePlay.borneMin.transform.position.x && positionMouse.x < statePlay.borneMax.transform.position.x && positionMouse.z > statePlay.borneMin.transform.position.z && positionMouse.z < statePlay.borneMax.transform.position.z)
            {
                tl.RenderLine(sling.transform.position, positionMouse);
               

                transform.position = new Vector3(positionMouse.x, transform.position.y, positionMouse.z);
            }
        }

       

        if (Input.GetMouseButtonUp(0) == true)
        {
            tl.EndLine();
            endPoint = cam.ScreenToWorldPoint(Input.mousePosition);
            startPoint.y = 0f;

            Isshooted = true;


            // The pull is the sling minus the release point, so dragging back launches forward.
            // Each axis is clamped separately; for example, an x offset of 4 with maxPower.x 3
            // uses 3.
            force = new Vector3(Mathf.Clamp(sling.transform.position.x - endPoint.x, minPower.x, maxPower.x), 0, Mathf.Clamp(sling.transform.position.z - endPoint.z, minPower.z, maxPower.z));
            // VelocityChange ignores mass, so the caps' speed change is simply the force
            // multiplied by power.
            rb.AddForce(force * power, ForceMode.VelocityChange);


        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Donut"&& Isshooted==true)
        {
           
            Isshooted = false;
            statePlay.StartCoroutine("OnScoreUpdate");

        }
    }
}
