using System;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class Data 
{
    public int[] rates = new int[10];
    public bool soundEnable = true;
    public int currentLevel;

    private static Data instance;
    public static Data Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Load();
            }

            return instance;
        }
    }
    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Save()
    {
        string data = JsonConvert.SerializeObject(this);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "data.json"), data);
    }

    static Data Load()
    {
        if (File.Exists(Path.Combine(Application.persistentDataPath, "data.json")))
        {
            return JsonConvert.DeserializeObject<Data>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "data.json")));
        }

        return new Data();
    }


}
