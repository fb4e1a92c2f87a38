using UnityEngine;

/// <summary>
/// This component currently does nothing in Start or Update.
/// </summary>
public class CameraPath : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
