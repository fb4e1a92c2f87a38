/*
 * Holds test helpers for three ways to store data: appending a line to filePath, overwriting
 * filePath with fixed text, and passing a MySaveGame object to SaveGameSystem under the key
 * "MySaveGame".
 */
using UnityEngine;
using System.IO;

public partial class SaveGameData : MonoBehaviour
{
    [Header("Save File")]
    public string filePath;
    public string FileName;

    public void SavaFile()
    {
        // The true argument opens filePath for appending, so each call adds FileName as a new
        // line.
        StreamWriter _writer = new StreamWriter(filePath, true);

        _writer.WriteLine(FileName);
       
        _writer.Close();
    }
    public void LoadFile()
    {
        StreamReader _reader = new StreamReader(filePath);

        Debug.Log(_reader.ReadToEnd());

        _reader.Close();

    }
    public void SavaFileTwo()
    {
        // This replaces the whole file, including any lines appended by SavaFile.
        System.IO.File.WriteAllText(filePath, "This is text that goes into the text file");

    }
    public void SaveDataThree()
    {
        MySaveGame _newSaveGame = new MySaveGame();

        _newSaveGame.playerName = "Sample Player";
        _newSaveGame.HighScore = 1000000;
        _newSaveGame.secret = Random.Range(0, 1000).ToString();

        SaveGameSystem.SaveGame(_newSaveGame, "MySaveGame");
        
    }

    public void LoadDataThree()
    {
        // The as cast yields null if the stored object is of another type.
        MySaveGame _loadedGame = SaveGameSystem.LoadGame("MySaveGame") as MySaveGame;


        Debug.Log(_loadedGame.playerName);
        Debug.Log(_loadedGame.HighScore);
        Debug.Log(_loadedGame.secret);
    }

    public void DeleteDataThree()
    {
        SaveGameSystem.DeleteSaveGame("MySaveGame");
    }
}
