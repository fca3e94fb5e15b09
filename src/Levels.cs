/*
 * The level list asset, loaded from Resources as "Levels" when the game starts; Instance is null
 * if no such asset exists.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Levels")]
public class Levels : ScriptableObject
{
    public static Levels Instance { get; private set; }

    public List<Level> Level;

    [RuntimeInitializeOnLoadMethod]
    static void Init()
    {
        Instance = Resources.Load<Levels>("Levels");
    }
}
