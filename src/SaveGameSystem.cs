using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

//<summary>
//This Class Saves, Loads and Deletes a SaveGame, one file per name under the persistent data path.
//</summary>
public static class SaveGameSystem
{
    static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

    public static bool SaveGame(SaveGame saveGame, string name)
    {
        try
        {
            File.WriteAllText(GetSavePath(name), JsonSerializer.Serialize(saveGame, Options));
            return true;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return false;
        }
    }

    public static SaveGame LoadGame(string name)
    {
        if (!File.Exists(GetSavePath(name)))
        {
            return null;
        }
        try
        {
            return JsonSerializer.Deserialize<SaveGame>(File.ReadAllText(GetSavePath(name)), Options);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return null;
        }
    }

    public static bool DeleteSaveGame(string name)
    {
        if (!File.Exists(GetSavePath(name)))
        {
            return false;
        }
        File.Delete(GetSavePath(name));
        return true;
    }

    static string GetSavePath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name + ".sav");
    }
}

// Base class of everything SaveGameSystem stores.
[Serializable]
[JsonDerivedType(typeof(MySaveGame), "MySaveGame")]
public class SaveGame
{
}

// The sample save used by SaveGameData.
[Serializable]
public class MySaveGame : SaveGame
{
    public string playerName;
    public int HighScore;
    public string secret;
}
