// Stand-in for the Realistic Car Controller pieces the scripts name: camera manager, car camera,
// UI button, truck trailer, car controller and dashboard buttons. Plain: they hold what is set.
using UnityEngine;

public class RCCCamManager1 : MonoBehaviour
{
    public static RCCCamManager1 Instance;

    public int cameraChangeCount;
    public RCCCarCamera1 carCamera;
    public bool PassangerView;

    void Awake()
    {
        Instance = this;
    }

    public void ChangeCamera()
    {
        cameraChangeCount++;
    }

    public void PassangerCamera(bool On)
    {
        PassangerView = On;
    }
}

public class RCCCarCamera1 : MonoBehaviour
{
    public static RCCCarCamera1 instance;

    public Transform playerCar;
    public bool Started;

    void Awake()
    {
        instance = this;
    }

    public void GameStart()
    {
        Started = true;
    }
}

public class RCCUIController : MonoBehaviour
{
    public bool pressing;
}

public class RCCTruckTrailer : MonoBehaviour
{
    public Transform centerOfMass;
}

public class RCCCarController : MonoBehaviour
{
    // A property, so the start can set it (click VehicleN set_speed 12.3): no physics runs here.
    public float speed { get; set; }
    public bool steeringWheelControl;
    public bool changingGear;
    public bool reversing;
}

public class RCCDashboardButtons : MonoBehaviour
{
    public GameObject gasButton;
    public GameObject brakeButton;
    public GameObject handbrakeButton;
    public GameObject rightButton;
    public GameObject leftButton;
    public GameObject boostButton;
}
