/*
 * A level pairs a prefab to instantiate with objectives, each needing Count desserts that match
 * exactly.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Level
{
    public List<Objective> ObjectiveList;
    public GameObject LevelPrefab;

    [System.Serializable]
    public struct Objective
    {
        public Dessert Dessert;
        public int Count;
    }
}
