using UnityEngine;

//<summary>
//A pair of objects shown one at a time (on / off), with the number of the current choice.
//</summary>
[System.Serializable]
public class ToggleOption
{
    public GameObject First;
    public GameObject Second;
    public int Number;
}
