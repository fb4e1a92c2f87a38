using UnityEngine;

//<summary>
//A Turn Sensor for the AI: TriggerOn is true while another collider is inside it.
//</summary>
public class TurnTrigger : MonoBehaviour
{
    public bool TriggerOn;

    void OnTriggerEnter(Collider other)
    {
        TriggerOn = true;
    }

    void OnTriggerExit(Collider other)
    {
        TriggerOn = false;
    }
}
