/*
 * Drives one donut in play. Awake gives it its own material, bounces it in and resets it to plain.
 * Trigger zones then set its flavour or topping, collisions add score and a punch, and particle
 * hits slow it. Every flavour or topping change writes into dessert and sets StatePlay.Verify so
 * the play state can re-check objectives.
 */
using UnityEngine;

public class Donut : MonoBehaviour
{
    Vector3 mousePosition;
    StatePlay statePlay;
    Rigidbody rb;
    // to detect click from player
    Vector3 previousPosition;
    bool IsClicked;

    public GameObject donut;
    public GameObject zoneNappage;

    public GameObject zoneConfettis;
    public ParticleSystem confettis;
    public ParticleSystem completed;
    public Material material;
    public ParticleSystem explosion;
    public Dessert dessert;

    public GameObject sprinkles;

    Perfume myPerfume;
    Topping mytopping;



    void Awake()
    {
       
        statePlay = FindObjectOfType<StatePlay>();
        rb = GetComponent<Rigidbody>();

        var renderer = donut.GetComponent<Renderer>();
        // Each donut gets its own copy of the material, so recolouring one leaves the shared asset
        // and the other donuts unchanged.
        material = new Material(renderer.material);
        renderer.material = material;

        iTween.ScaleFrom(donut, iTween.Hash("scale", Vector3.zero, "delay", 0.1f, "time", 0.5f, "easetype", "easeOutBounce"));

        SetFlavour(Dessert.FLAVOUR.NONE);
        SetTopping(Dessert.TOPPING.NONE);
    }

    private void Update()
    {
    }

    public void AddToping()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Sticky")
        {
            Debug.Log("sticky");
        }
        // Every trigger entered adds 20, whatever its tag.
        statePlay.score = statePlay.score + 20f;



        if (other.gameObject.tag == "coulis")
        {
            statePlay.currentflavour = Dessert.FLAVOUR.STRAWBERRY;
            SetFlavour(statePlay.currentflavour);
        }
        if (other.gameObject.tag == "coulisChoco")
        {
            statePlay.currentflavour = Dessert.FLAVOUR.CHOCOLATE;
            SetFlavour(statePlay.currentflavour);
        }
        else if (other.gameObject.tag == "pepite")
        {
            SetTopping(StatePlay.Instance.currenttopping);

        }
        CheckCompletion();
    }

    void OnTriggerStay(Collider other)
    {

        if (other.gameObject.tag == "LaunchPad")
        {
            // VelocityChange ignores mass, so each physics step spent on the pad adds 0.1 to the x
            // velocity.
            rb.AddForce(new Vector3(0.1f, 0, 0), ForceMode.VelocityChange);
        }
    }

    void OnParticleCollision(GameObject part)
    {
     
        // Each particle hit divides the speed by 1.5; for example, 3 becomes 2.
        gameObject.GetComponent<Rigidbody>().velocity = gameObject.GetComponent<Rigidbody>().velocity / 1.5f ;
    }

    void OnParticleTrigger()
    {
        Debug.Log("sticky3");
    }

    void OnCollisionEnter(Collision collision)
    {
        // The explosion plays on every collision, while score and the punch only come from caps or
        // other donuts.
        explosion.Play();

        if (collision.gameObject.tag == "Caps" || collision.gameObject.tag == "Donut")
        {
            iTween.PunchScale(donut, new Vector3(0.1f, 0.1f, 0.1f), 1f);
            statePlay.score = statePlay.score + 5f;
        }
    }

    private void CheckCompletion()
    {
        if (myPerfume == Perfume.Pink && mytopping == Topping.Confettis)
        {
            completed.Play();
            statePlay.score = statePlay.score + 50f;
            // The destroy is delayed one second so the completed particles can play, while the
            // replacement donut spawns at once.
            Destroy(gameObject, 1f);
            statePlay.SpawnDonut();
        }
    }

    public void SetFlavour(Dessert.FLAVOUR flavour)
    {

        dessert.Flavour = flavour;
        material.SetColor("_ShapeColor", Dessert.GetFlavourColor(flavour));

        StatePlay.Verify = true;
    }

    public void SetTopping(Dessert.TOPPING topping)
    {
        dessert.Topping = topping;
        sprinkles.SetActive(topping == Dessert.TOPPING.SPRINKLES);

        StatePlay.Verify = true;
    }



    enum Perfume
    {
        Nature,
        Pink,
        Green,
        Brown,
        Blue
    }

    enum Topping
    {
        Notopping,
        Confettis,
        Marshmallow
    }
}
