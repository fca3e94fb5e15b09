/*
 * A zone that holds a flavour and tints its material. The base colour is the flavour colour
 * darkened by 0.1 per channel with alpha kept, and the shape colour is the undarkened flavour
 * colour.
 */
using UnityEngine;

public class FlavourZone : MonoBehaviour
{
    public Dessert dessert;
    public Material material;

    private void Start()
    {
        GetComponent<Renderer>().material = material;
        SetFlavour(dessert.Flavour);
    }

    public void SetFlavour(Dessert.FLAVOUR flavour)
    {
        dessert.Flavour = flavour;

        material.SetColor("_Color", Dessert.GetFlavourColor(flavour) - new Color(0.1f, 0.1f, 0.1f, 0));
        material.SetColor("_ShapeColor", Dessert.GetFlavourColor(flavour));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
