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

    public static void SaveGame(SaveGame saveGame, string name)
    {
        File.WriteAllText(GetSavePath(name), JsonSerializer.Serialize(saveGame, Options));
    }

    // Null when nothing is saved under that name.
    public static SaveGame LoadGame(string name)
    {
        if (!File.Exists(GetSavePath(name)))
        {
            return null;
        }
        return JsonSerializer.Deserialize<SaveGame>(File.ReadAllText(GetSavePath(name)), Options);
    }

    public static void DeleteSaveGame(string name)
    {
        File.Delete(GetSavePath(name));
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
