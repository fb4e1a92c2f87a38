/*
 * Runs a passenger truck in a Unity scene. Each frame the door slides toward an open or closed
 * marker, and collisions cost health and comfort. Hitting a tagged pedestrian pauses the game and
 * ends the mission. Passenger objects are spawned, boarded, dropped and cleared, and touches on a
 * drawn wheel become a normalized steer value. DoorOn is shared by the door motion, the door
 * toggle, SpawnPassanger and ResetCall, and the passenger list is emptied before each new spawn.
 * The raycast helpers move the truck's own colliders to layer 2 for the length of one cast so that
 * the cast skips them.
 */
using UnityEngine;

public partial class ManagerOnTruck : MonoBehaviour
{
    [Header("Door")]
    public GameObject Door;
    public GameObject DoorOpen;
    public GameObject DoorClose;
    /// <summary>
    /// Distance per second, because it is multiplied by Time.deltaTime in LateUpdate.
    /// </summary>
    public float DoorSpeed;
    public bool DoorOn;
    public bool AutoDoor;

    [Header("Sounds")]
    public AudioSource Horn;
    public AudioSource KillSound;

    [Header("Health And Comfort")]
    public bool HealthOn;
    public float healthPoint;
    public float MaxHP;
    public bool ComfortOn;
    public float ComfortBar;
    public float MaxComfort;
    public Transform LastPosition;

    [Header("Passangers")]
    public GameObject Follow;
    public GameObject FollowDrop;
    public GameObject PassangerView;
    public GameObject[] PassangerObj;
    public GameObject[] SpawnPoint;
    public int PassangerCount;
    public bool SpawnActive;

    [Header("Trailer")]
    public bool TailerActive;

    [Header("Steering Wheel")]
    public bool SteerDraw;
    public bool TempTest;
    public Texture2D steeringWheelTexture;
    public float steeringWheelGuiScale;
    public float steeringWheelXOffset;
    public float steeringWheelYOffset;
    public Vector2 steeringWheelPivotPos;
    public float steeringWheelMaximumsteerAngle;
    public float steeringWheelResetPosspeed;

    [Header("Raycast Colliders")]
    public Collider[] m_colliders;
    public int[] m_colLayers;

    /// <summary>
    /// Damage cooldown: false for 1.5 seconds after a hit, so one crash that fires several contacts
    /// costs only 10 health.
    /// </summary>
    private bool HealthCollideActive;
    /// <summary>
    /// Holds the passengers that SpawnPassanger created or that ResetCall gathered; each holder
    /// destroys its contents and clears it before reuse.
    /// </summary>
    private System.Collections.Generic.List<GameObject> PassangerNum = new System.Collections.Generic.List<GameObject>();
    private int PassCount;
    /// <summary>
    /// Side length of the square wheel in pixels, derived from the screen width in SteerInt.
    /// </summary>
    private float _steeringWheelGuiScale;
    private bool steeringWheelIsTouching;
    private Rect steeringWheelTextureRect;
    private Vector2 steeringWheelWheelCenter;
    /// <summary>
    /// Wheel rotation in degrees, kept within plus or minus steeringWheelMaximumsteerAngle.
    /// </summary>
    private float steeringWheelsteerAngle;
    private float steeringWheelOldAngle;
    private Vector2 touchPos;
    private int touchId;
    private float deltaAngle;
    /// <summary>
    /// Normalized steer from -1 to 1, the negated ratio of the wheel angle to its maximum.
    /// </summary>
    private float m_steerAngle;

    /// <summary>
    /// The wheel layout is computed once here, so a later change in screen size does not move the
    /// wheel.
    /// </summary>
    private void Start()
    {
        SteerInt();
        HealthCollideActive = true;
    }

    private void LateUpdate()
    {

        if (DoorOn)
        {
            // MoveTowards stops exactly on the marker and never overshoots, so the door comes to
            // rest at DoorOpen or DoorClose.
            Door.transform.position = Vector3.MoveTowards(Door.transform.position, DoorOpen.transform.position, (DoorSpeed * (Time.deltaTime)));
        }
        else
        {
            Door.transform.position = Vector3.MoveTowards(Door.transform.position, DoorClose.transform.position, (DoorSpeed * (Time.deltaTime)));
        }
    }
    public void DoorActiveCall()
    {
        DoorOn = !DoorOn;
    }
    public void PlayHorn()
    {
        if (Horn)
        {
            Horn.Play();
        }
    }
    public void PlayKill()
    {
        if (KillSound)
        {
            KillSound.Play();
        }
    }


    /// <summary>
    /// Any contact not tagged "Finish" costs 10 health, but only while the mission is active,
    /// HealthOn is set and the cooldown is open. The comfort loss has no cooldown. For example,
    /// with MaxHP 30, three hits at least 1.5 s apart reach 0, which calls MissionFailed(0).
    /// </summary>
    void OnCollisionEnter(Collision Col)
    {
        if (Col.gameObject.tag != "Finish")
        {
            //-------------------health--------------
            if (MissionManager.instance.MissionActive == true)
            {
                if (HealthOn)
                {
                    if (HealthCollideActive == true)
                    {
                        // HealthCollide reopens the cooldown after 1.5 seconds.
                        Invoke("HealthCollide", 1.5f);
                        HealthCollideActive = false;
                        healthPoint = healthPoint - 10;
                    }
                }
            }
            // This check runs whether or not HealthOn is set, and it also clamps the value to
            // zero.
            if (healthPoint <= 0)
            {
                healthPoint = 0;
                MissionFailed(0);
            }
            //----------------comfort--------------
            if (ComfortOn)
            {
                if (MissionManager.instance.MissionActive == true)
                {
                    ComfortBar = ComfortBar - 10;
                }
                if (ComfortBar <= 0)
                {
                    ComfortBar = 0;
                }
            }

            // The UI slider named ComfortBar shows healthPoint; ResetCall sets its maximum to
            // MaxHP to match.
            UIManager.Instance.ComfortBar.value = healthPoint;
        }
        // Records the player's pose as the recovery point. OnCollisionExit does the same, so the
        // point is taken both on touching and on leaving a "Respawn" object.
        if (Col.gameObject.tag == "Respawn")
        {
            LastPosition.gameObject.transform.position = MissionManager.instance.PlayerIns.transform.position;
            LastPosition.gameObject.transform.rotation = MissionManager.instance.PlayerIns.transform.rotation;
        }
    }
    void HealthCollide()
    {
        HealthCollideActive = true;
    }

    /// <summary>
    /// A "civilian" or "labour" trigger plays the kill sound, pauses time, deactivates the mission
    /// and opens that tag's panel.
    /// </summary>
    void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.tag == "civilian")
        {
            PlayKill();
            // Because TimeMode is cleared just before the test, the else branch runs and the time
            // scale becomes 0.
            MissionManager.instance.TimeMode = false;
            if (MissionManager.instance.TimeMode)
            {

                Time.timeScale = 1;
            }
            else
            {
                Time.timeScale = 0;
            }
            MissionManager.instance.MissionActive = false;
            UIManager.Instance.SetPanel("Passkill");
        }
        if (Col.gameObject.tag == "labour")
        {
            PlayKill();
            MissionManager.instance.TimeMode = false;
            Time.timeScale = 0;
            MissionManager.instance.MissionActive = false;
            UIManager.Instance.SetPanel("Labourkill");
        }
    }
    private void OnCollisionExit(Collision Col)
    {
        if (Col.gameObject.tag == "Respawn")
        {
            LastPosition.gameObject.transform.position = MissionManager.instance.PlayerIns.transform.position;
            LastPosition.gameObject.transform.rotation = MissionManager.instance.PlayerIns.transform.rotation;
        }
    }

    /// <summary>
    /// Pauses the game the same way as a pedestrian hit. Only num 0 opens the "Comfort" panel; any
    /// other value just pauses.
    /// </summary>
    public void MissionFailed(int num)
    {
        MissionManager.instance.TimeMode = false;
        if (MissionManager.instance.TimeMode)
        {

            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
        }
        MissionManager.instance.MissionActive = false;
        if (num == 0)
        {
            UIManager.Instance.SetPanel("Comfort");
        }
    }


    /// <summary>
    /// Passenger i is made from PassangerObj[i] at SpawnPoint[i], so both arrays need at least
    /// PassangerCount entries. While SpawnActive is true, nothing is spawned and the existing
    /// passengers stay.
    /// </summary>
    public void SpawnPassanger()
    {
        Follow.SetActive(true);
        FollowDrop.SetActive(false);
        // List.Capacity throws if it is set below Count, so PassangerCount must not be less than
        // the number of passengers already held.
        PassangerNum.Capacity = PassangerCount;
        if (SpawnActive == false)
        {

            if (PassangerNum.Count > 0)
            {
                for (PassCount = 0; PassCount < PassangerNum.Count; PassCount++)
                {
                    Destroy(PassangerNum[PassCount]);
                }
                PassangerNum.Clear();
            }
            for (PassCount = 0; PassCount < PassangerCount; PassCount++)
            {
                PassangerNum.Add(Instantiate(PassangerObj[PassCount], SpawnPoint[PassCount].transform.position, SpawnPoint[PassCount].transform.rotation));
            }
        }
        PassangerView.SetActive(true);
        // With AutoDoor, the door opens and boarding starts without waiting for the player's
        // button.
        if (AutoDoor)
        {
            DoorOn = true;
            BoardPassangerOn();
        }
        MissionManager.instance.PassangerCamera();
    }
    /// <summary>
    /// Starts boarding on every SObjController in the scene, with drop-following off and clip 2.
    /// The panel is "DropBoard" when no mission is running and "DoorOpen" otherwise.
    /// </summary>
    public void BoardPassangerOn()
    {
        foreach (SObjController obj in FindObjectsOfType<SObjController>())
        {
            obj.FollowOnDrop = false;
            obj.GetComponent<SinglePlayer>().ClipNum = 2;
            obj.StartPassage();
        }
        if (!MissionManager.instance.MissionActive)
        {
            UIManager.Instance.SetPanel("DropBoard");
        }
        else
        {
            UIManager.Instance.SetPanel("DoorOpen");
        }
        MissionManager.instance.resetInput();
    }
    /// <summary>
    /// Unlike boarding, this leaves FollowOnDrop and the clip number as they are and only restarts
    /// each passage.
    /// </summary>
    public void DropPassangerOn()
    {
        foreach (SObjController obj in FindObjectsOfType<SObjController>())
        {
            obj.StartPassage();
        }
        UIManager.Instance.SetPanel("DoorClose");
        MissionManager.instance.resetInput();
    }
    /// <summary>
    /// Each SObjController is detached from its parent and added to the list, so the loop below
    /// destroys scene passengers along with the tracked ones. Health, comfort, door, follow markers
    /// and the slider are then restored to their starting state.
    /// </summary>
    public void ResetCall()
    {
        foreach (SObjController obj in FindObjectsOfType<SObjController>())
        {
            obj.transform.parent = null;
            PassangerNum.Add(obj.gameObject);
        }

        if (PassangerNum.Count > 0)
        {
            for (PassCount = 0; PassCount < PassangerNum.Count; PassCount++)
            {
                Destroy(PassangerNum[PassCount]);
            }
            PassangerNum.Clear();
        }
        PassangerView.SetActive(false);
        DoorOn = false;
        healthPoint = MaxHP;
        ComfortBar = MaxComfort;
        Follow.SetActive(false);
        FollowDrop.SetActive(false);
        UIManager.Instance.ComfortBar.maxValue = MaxHP;
        UIManager.Instance.ComfortBar.value = MaxHP;
    }


    /// <summary>
    /// With a 1920×1080 screen, a scale of 256 and zero offsets, the side is 1920/2.7 ≈ 711 px and
    /// the rect's GUI y is 1080−711 = 369. That puts the wheel at the bottom, because GUI y grows
    /// downward. The center y converts back to touch space (origin bottom-left): 1080−369−355.5 =
    /// 355.5.
    /// </summary>
    private void SteerInt()
    {

        _steeringWheelGuiScale = Screen.width * 1.0f / 2.7f * (steeringWheelGuiScale / 256);
        steeringWheelIsTouching = false;
        steeringWheelTextureRect = new Rect(steeringWheelXOffset + _steeringWheelGuiScale / Screen.width,
                                        -steeringWheelYOffset + (Screen.height - _steeringWheelGuiScale),
                                        _steeringWheelGuiScale,
                                        _steeringWheelGuiScale);
        steeringWheelWheelCenter = new Vector2(steeringWheelTextureRect.x + steeringWheelTextureRect.width * 0.5f,
                                           Screen.height - steeringWheelTextureRect.y - steeringWheelTextureRect.height * 0.5f);
        steeringWheelsteerAngle = 0;
    }

    public void Update()
    {
        SteeringWheelControlling();
    }
    /// <summary>
    /// While a finger holds the wheel, its angle from straight up (0 to 180, unsigned) is compared
    /// with last frame's. The side of the center gives the sign. For example, a finger right of
    /// center moving from 30° to 50° subtracts 20. Without a finger, the wheel springs back toward
    /// zero.
    /// </summary>
    public void SteeringWheelControlling()
    {
        if (steeringWheelIsTouching)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == touchId)
                {
                    touchPos = touch.position;
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        steeringWheelIsTouching = false;
                    }
                }
            }

            float newAngle = Vector2.Angle(Vector2.up, touchPos - steeringWheelWheelCenter);
            // Within 20 px of the center the direction is unstable, so small jitters there do not
            // spin the wheel.
            if (Vector2.Distance(touchPos, steeringWheelWheelCenter) > 20)
            {
                if (touchPos.x > steeringWheelWheelCenter.x)
                {
                    steeringWheelsteerAngle -= (newAngle - steeringWheelOldAngle);
                }
                else {
                    steeringWheelsteerAngle += (newAngle - steeringWheelOldAngle);
                }
            }
            if (steeringWheelsteerAngle > steeringWheelMaximumsteerAngle)
            {
                steeringWheelsteerAngle = steeringWheelMaximumsteerAngle;
            }
            else if (steeringWheelsteerAngle < -steeringWheelMaximumsteerAngle)
            {
                steeringWheelsteerAngle = -steeringWheelMaximumsteerAngle;
            }

            steeringWheelOldAngle = newAngle;
        }
        else
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    // The touch y is flipped into GUI coordinates before the hit test, because the
                    // rect is laid out in GUI space.
                    if (steeringWheelTextureRect.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
                    {

                        steeringWheelIsTouching = true;
                        steeringWheelOldAngle = Vector2.Angle(Vector2.up, touch.position - steeringWheelWheelCenter);
                        touchId = touch.fingerId;
                    }
                }
            }

            if (!Mathf.Approximately(0, steeringWheelsteerAngle))
            {
                deltaAngle = steeringWheelResetPosspeed * Time.deltaTime;
                // When the remaining angle is smaller than one step, the wheel snaps to 0. The
                // early return skips the update below, so m_steerAngle keeps its last value for
                // that frame.
                if (Mathf.Abs(deltaAngle) > Mathf.Abs(steeringWheelsteerAngle))
                {
                    steeringWheelsteerAngle = 0;
                    return;
                }
                if (steeringWheelsteerAngle > 0)
                {
                    steeringWheelsteerAngle -= deltaAngle;
                }
                else
                {
                    steeringWheelsteerAngle += deltaAngle;
                }
            }
        }
        // For example, a maximum of 90 and a wheel angle of 45 give -0.5. A maximum of 0 would
        // divide by zero.
        m_steerAngle = -steeringWheelsteerAngle / steeringWheelMaximumsteerAngle;

    }

    /// <summary>
    /// The GUI matrix is saved before the rotation and restored after it, so the rotation applies
    /// only to the wheel texture. The wheel is drawn only when the UI steer flag is set, the game
    /// panel is active and TimeMode is off.
    /// </summary>
    private void OnGUI()
    {
        if (SteerDraw)
        {
            GUI.skin.label.fontSize = 12;
            GUI.skin.box.fontSize = 12;

            Matrix4x4 guiMatrix = GUI.matrix;
            GUIUtility.RotateAroundPivot(-steeringWheelsteerAngle, steeringWheelTextureRect.center + steeringWheelPivotPos);
            if (UIManager.Instance.steer && UIManager.Instance.PanelList[UIManager.Instance.GamePanel].activeInHierarchy && !MissionManager.instance.TimeMode)
            {
                GUI.DrawTexture(steeringWheelTextureRect, steeringWheelTexture);
            }
            GUI.matrix = guiMatrix;
        }
    }

    /// <summary>
    /// The default mask leaves out layer 2, where DisableCollidersRaycast puts the truck's
    /// colliders, so the cast cannot hit the truck itself. A miss returns maxDistance.
    /// </summary>
    public float SphereRaycastOthers(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask = ~(1 << 2))
    {
        DisableCollidersRaycast();
        RaycastHit hit;
        bool result = Physics.SphereCast(origin, radius, direction, out hit, maxDistance, layerMask);
        EnableCollidersRaycast();
        return result ? hit.distance : maxDistance;
    }


    /// <summary>
    /// The ray runs exactly from "from" to "to". It returns the first hit point, or "to" when
    /// nothing is in between.
    /// </summary>
    public Vector3 RaycastOthers(
        Vector3 from,
        Vector3 to,
        int layerMask = ~(1 << 2)
        )
    {
        Vector3 direction = to - from;

        DisableCollidersRaycast();

        RaycastHit hit;
        bool result = Physics.Raycast(from, direction, out hit, direction.magnitude, layerMask);

        EnableCollidersRaycast();

        return result ? hit.point : to;
    }
    /// <summary>
    /// m_colLayers must be at least as long as m_colliders. Each original layer is saved at the
    /// same index, and every call must be followed by EnableCollidersRaycast before another cast.
    /// </summary>
    private void DisableCollidersRaycast()
    {
        for (int i = 0, count = m_colliders.Length; i < count; i++)
        {
            GameObject go = m_colliders[i].gameObject;
            m_colLayers[i] = go.layer;
            go.layer = 2;
        }
    }

    private void EnableCollidersRaycast()
    {
        for (int i = 0, count = m_colliders.Length; i < count; i++)
        {
            m_colliders[i].gameObject.layer = m_colLayers[i];
        }
    }
}
