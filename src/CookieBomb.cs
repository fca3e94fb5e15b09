/*
 * An exploding cookie. When the caps hits it, it spawns an explosion effect for two seconds, adds
 * 50 to the score, triggers the 3D camera shake and pushes nearby rigidbodies away, then destroys
 * itself. Start finds StatePlay and the camera named "Camera 3D" by search.
 */
using UnityEngine;

public class CookieBomb : MonoBehaviour
{
    public GameObject explosion;
    public float explosionforce;
    public float radius;
    private StatePlay statePlay;
    public GameObject Cam3d;
    public Shake cameraShake;
    // Start is called before the first frame update
    void Start()
    {
        statePlay = FindObjectOfType<StatePlay>();
        Cam3d = GameObject.Find("Camera 3D");
        cameraShake = Cam3d.GetComponent<Shake>();
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Caps")
        {
            GameObject e = Instantiate(explosion, transform.position, transform.rotation);
            knockback();
            // The timed destroy belongs to the spawned effect, so the effect outlives this cookie.
            Destroy(e, 2f);
            Destroy(gameObject);
        }
    }
    private void knockback()
    {
        
        statePlay.score = statePlay.score + 50;
        cameraShake.start = true;
        // The search sphere and the explosion force share radius, so the push fades to nothing at
        // the edge of the searched area.
        Collider[] colliders = Physics.OverlapSphere(transform.position, radius);

        foreach (Collider nearbyObject in colliders)
        {
            Rigidbody rig = nearbyObject.GetComponent<Rigidbody>();
            if (rig != null)
            {
                rig.AddExplosionForce(explosionforce, transform.position, radius);
            }
        }
    }
    
}
