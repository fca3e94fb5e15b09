/*
 * Save data kept as JSON in the persistent data path. Instance loads the file the first time it is
 * read, or uses defaults when no file exists, and Save writes the whole object back.
 */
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

    static string FilePath => Path.Combine(Application.persistentDataPath, "data.json");

    public void Save()
    {
        string data = JsonConvert.SerializeObject(this);
        File.WriteAllText(FilePath, data);
    }

    static Data Load()
    {
        if (File.Exists(FilePath))
        {
            // Fields missing from the file keep their initializer values; for example, soundEnable
            // stays true.
            return JsonConvert.DeserializeObject<Data>(File.ReadAllText(FilePath));
        }

        return new Data();
    }


}
