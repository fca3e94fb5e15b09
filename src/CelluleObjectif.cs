/*
 * Shows one level objective: the count as "x N" and a donut sprite chosen from donutTx by the
 * dessert's flavour and topping. Init must run before anything else, because Refresh reads the
 * stored Dessert.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CelluleObjectif : MonoBehaviour
{
    public TextMeshProUGUI textCount;
    public Sprite[] donutTx;
    public Image donutIm;
    private Dessert Dessert;
    private int Count;
    
    public void Init(Dessert dessert, int count)
    {
        Count = count;
        Dessert = dessert;
        Refresh();
    }

    private void Refresh()
    {
        textCount.text = "x " + Count;
        // Index 0 is the fallback. The combinations below are distinct, so at most one of them
        // overrides it; for example, chocolate with sprinkles gives index 2. The chocolate-plain
        // case reads index 4.
        donutIm.sprite = donutTx[0];

        if (Dessert.Flavour == Dessert.FLAVOUR.STRAWBERRY &&
            Dessert.Topping == Dessert.TOPPING.NONE)
        {
          donutIm.sprite = donutTx[1];
        }

        if (Dessert.Flavour == Dessert.FLAVOUR.CHOCOLATE &&
            Dessert.Topping == Dessert.TOPPING.NONE)
        {
            donutIm.sprite = donutTx[4];
        }

        if (Dessert.Flavour == Dessert.FLAVOUR.STRAWBERRY &&
            Dessert.Topping == Dessert.TOPPING.SPRINKLES)
        {
            donutIm.sprite = donutTx[3];
        }

        if (Dessert.Flavour == Dessert.FLAVOUR.CHOCOLATE &&
            Dessert.Topping == Dessert.TOPPING.SPRINKLES)
        {
            donutIm.sprite = donutTx[2];
        }

        if (Dessert.Flavour == Dessert.FLAVOUR.NONE &&
            Dessert.Topping == Dessert.TOPPING.SPRINKLES)
        {
            donutIm.sprite = donutTx[0];
        }


    }
}
