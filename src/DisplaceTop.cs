using UnityEngine;

public class DisplaceTop : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position = (gameObject.transform.position + new Vector3(0.0008f, 0, 0));
    }
}
