/*
 * Describes one dessert by its type, flavour and topping, and maps a flavour to its display
 * colour. Each enum ends with COUNT, which marks the end of the real values, followed by INVALID.
 */
using System;
using UnityEngine;

[Serializable]
public struct Dessert
{
    public TYPE Type;
    public FLAVOUR Flavour;
    public TOPPING Topping;

    /// <summary>
    /// NONE and INVALID both get a white colour with zero alpha, so they draw fully transparent.
    /// COUNT, or any value without a case, falls through to opaque black.
    /// </summary>
    public static Color GetFlavourColor(FLAVOUR flavour)
    {
        switch (flavour)
        {
            case FLAVOUR.NONE:
                return new Color(1f, 1f, 1f, 0f);
            case FLAVOUR.INVALID:
                return new Color(1f, 1f, 1f, 0f);
            case FLAVOUR.CHOCOLATE:
                return new Color(0.35f, 0.22f, 0f, 1f);
            case FLAVOUR.STRAWBERRY:
                return new Color(1f, 0.57f, 0.93f, 1f);
            case FLAVOUR.MINT:
                return new Color(1f, 0.41f, 0.33f, 1f);
            default:
                return Color.black;
        }
    }
    public enum FLAVOUR
    {
        NONE,
        CHOCOLATE,
        STRAWBERRY,
        MINT,
        COUNT,
        INVALID
    }
    public enum TOPPING
    {
        NONE,
        SPRINKLES,
        COUNT,
        INVALID
    }
    public enum TYPE
    {
        DONUT,
        COOKIE,
        COUNT,
        INVALID
    }
}
