using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CelluleObjectif : MonoBehaviour
{
    public TextMeshProUGUI textCount;
    public Sprite[] donutTx;
    public Image donutIm;
    private Dessert Desserto;
    private int Count;
    
    public void Init(Dessert dessert, int count)
    {
        Count = count;
        Desserto = dessert;
        Refresh();
    }

    private void Refresh()
    {
        textCount.text = "x " + Count;
        donutIm.sprite = donutTx[0];

        if (Desserto.Flavour == Dessert.FLAVOUR.STRAWBERRY &&
            Desserto.Topping == Dessert.TOPPING.NONE)
        {
          donutIm.sprite = donutTx[1];
        }

        if (Desserto.Flavour == Dessert.FLAVOUR.CHOCOLATE &&
            Desserto.Topping == Dessert.TOPPING.NONE)
        {
            donutIm.sprite = donutTx[4];
        }

        if (Desserto.Flavour == Dessert.FLAVOUR.STRAWBERRY &&
            Desserto.Topping == Dessert.TOPPING.SPRINKLES)
        {
            donutIm.sprite = donutTx[3];
        }

        if (Desserto.Flavour == Dessert.FLAVOUR.CHOCOLATE &&
            Desserto.Topping == Dessert.TOPPING.SPRINKLES)
        {
            donutIm.sprite = donutTx[2];
        }

        if (Desserto.Flavour == Dessert.FLAVOUR.NONE &&
            Desserto.Topping == Dessert.TOPPING.SPRINKLES)
        {
            donutIm.sprite = donutTx[0];
        }


    }
}
