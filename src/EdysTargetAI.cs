/*
 * Drives an EVP VehicleController toward a target transform by writing its steering, throttle,
 * brake and handbrake inputs every frame. Start resolves the vehicle, its Rigidbody, the camera
 * controller and the target. Update first copies the five turn sensors' trigger states into
 * private flags. Then, when UtilityOn is set, it steers toward the target, and when TriggerUse is
 * also set, the sensor flags override steering and pedals. A tagged trigger collider toggles a
 * speed-limited brake zone, and touching another car with this component shifts the steering
 * target sideways for about a second.
 */
using UnityEngine;
using EVP;

public partial class EdysTargetAI : MonoBehaviour
{
    [Header("Vehicle")]
    public VehicleController m_vehicle;
    public VehicleCameraController cameraController;

    [Header("Target")]
    public bool UtilityOn;
    public bool TargetFollow;
    public GameObject Target;

    [Header("Turn Sensors")]
    public bool TriggerUse;
    public TurnTrigger RightTurn;
    public TurnTrigger LeftTurn;
    public TurnTrigger BrakeMidTurn;
    public TurnTrigger RightINTurn;
    public TurnTrigger LeftINTurn;

    [Header("Speed And Brake Zone")]
    public float maxSpeed;
    public float brakeZoneLimit;
    public string tagName;

    private bool tightTurn;
    private bool tightTurn1;
    private bool BrakeTurn;
    private bool sideTurn;
    private bool sideTurn1;
    private bool BrakeZone;
    private string CarSpeed;
    private EdysTargetAI otherAI;
    private Vector3 otherCarLocalDelta;
    private float otherCarAngle;

    VehicleController vehicleControl;
    Rigidbody rb;
    /*-----Car Follow Variables----*/
    Transform m_Target;
    Vector3 fwd;
    bool m_Driving = true;
    float m_AvoidPathOffset = 0;
    float m_AvoidOtherCarTime;
    float m_AvoidOtherCarSlowdown;

    private void Start()
    {
        // If no vehicle is assigned, the one on this object is used; either way the Rigidbody is
        // taken from the vehicle's own object.
        if (!m_vehicle)
        {
            m_vehicle = GetComponent<VehicleController>();
            rb = m_vehicle.GetComponent<Rigidbody>();
        }
        else
            rb = m_vehicle.GetComponent<Rigidbody>();

        if (!cameraController)
        {
            cameraController = FindObjectOfType<VehicleCameraController>();
        }

        // Target falls back to the camera's target only when TargetFollow is set. It must be
        // assigned by this point, because its transform is read on the next line and cached for
        // FollowWaypoint.
        if (TargetFollow && !Target)
            Target = cameraController.target.gameObject;
        m_Target = Target.transform;

    }

    private void Update()
    {
        // Sensors are sampled before steering, so FollowWaypoint and AICalculation both act on
        // this frame's trigger states.
        CalulateEvent();
        if (UtilityOn)
            FollowWaypoint();
    }

    private void CalulateEvent()
    {
        tightTurn = RightTurn.TriggerOn;
        tightTurn1 = LeftTurn.TriggerOn;
        BrakeTurn = BrakeMidTurn.TriggerOn;
        sideTurn = RightINTurn.TriggerOn;
        sideTurn1 = LeftINTurn.TriggerOn;
        CarSpeed = m_vehicle.speed.ToString();
    }

    private void FollowWaypoint()
    {
        if (m_Target == null || !m_Driving)
        {
            return;
        }


        // Project forward direction onto flat ground plane
        fwd = transform.forward;

        // Above 10% of the maximum forward speed, the heading is taken from the velocity instead
        // of the body's facing; for example, with a maximum of 50 the switch happens above a
        // magnitude of 5.
        if (rb.velocity.magnitude > m_vehicle.maxSpeedForward * 0.1f)
        {
            fwd = rb.velocity;
        }

        float deltaAngle = Vector3.Angle(m_Target.forward, fwd);

        // Where we are trying to go
        Vector3 targetPos = m_Target.position;

        // We were asked to deviate amount to one side,
        // offset our target for a while.
        if (Time.time < m_AvoidOtherCarTime)
        {
            // While the avoidance window is open, the aim point moves along the target's right
            // axis by the current offset of plus or minus 0.1.
            targetPos += m_Target.right * m_AvoidPathOffset;
        }

        // Figure out where the waypoint is
        // relative to our front bumper
        Vector3 localTarget = transform.InverseTransformPoint(targetPos);

        // Calculate the angle towards the waypoint
        // and normalize it (to -1, 1),
        float angle = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
        // A waypoint 45 degrees to the right gives 4.5, which is clamped to 1 (full lock), while 5
        // degrees gives 0.5. Multiplying by the sign of the speed inverts steering when reversing.
        float steer = Mathf.Clamp(angle * 0.1f, -1, 1) * Mathf.Sign(m_vehicle.speed);
        // Deaden steer and get one last turn;
        if (TriggerUse)
        {
            if (!sideTurn && !sideTurn1 && !tightTurn && !tightTurn1)
            {
                m_vehicle.steerInput = 0;
            }
        }

        // This value stands unless AICalculation forces full lock below.
        m_vehicle.steerInput = steer;
        if (TriggerUse)
        {
            AICalculation();
        }
    }

    void AICalculation()
    {

        //----Setting AI For tight turn left--------
        if (TriggerUse)
        {
            // A single tight sensor forces full lock: RightTurn alone steers -1 and LeftTurn alone
            // steers +1. When both fire, the computed steer is kept.
            if (tightTurn)
            {
                if (!tightTurn1)
                {
                    m_vehicle.steerInput = -1;
                }

            }
            //right tight Turn
            if (tightTurn1)
            {
                if (!tightTurn)
                {
                    m_vehicle.steerInput = 1;
                }

            }
        }

        // For side turns
        if (m_vehicle.throttleInput > 0)
        {
            if (sideTurn || sideTurn1)
            {
                m_vehicle.throttleInput = 0;
                m_vehicle.handbrakeInput = 1;
                m_vehicle.brakeInput = 0;
            }
        }


        // This is for middle level turn. 

        if (BrakeTurn)
        {
            // Time.time % 8 runs from 0 to 8 seconds, so the car reverses at full throttle for 3
            // seconds of every 8 (phase 5 to 8) and holds the handbrake for the other 5. For
            // example, at t = 13 the phase is 5, so it reverses.
            if (Time.time % 8 >= 5)
            {
                m_vehicle.throttleInput = -1;
                m_vehicle.handbrakeInput = 0;
                m_vehicle.brakeInput = 0;
            }
            else
            {
                m_vehicle.throttleInput = 0;
                m_vehicle.handbrakeInput = 1;
                m_vehicle.brakeInput = 0;
            }
        }
        // Returning to normal at some time
        if (!sideTurn && !sideTurn1 && !tightTurn && !tightTurn1 && !BrakeTurn)
        {
            m_vehicle.throttleInput = 1;
            m_vehicle.handbrakeInput = 0;
            m_vehicle.brakeInput = 0;
        }

        // Maximum speed sets

        if (m_vehicle.speed > maxSpeed)
        {
            m_vehicle.throttleInput = 0;
        }

        // BrakeZone related

        if (BrakeZone)
        {

            // Inside a brake zone, a car above brakeZoneLimit coasts with 0.2 brake. At or below
            // the limit it gets half throttle, replacing whatever the earlier rules set.
            if (m_vehicle.speed > brakeZoneLimit)
            {
                m_vehicle.throttleInput = 0;
                m_vehicle.brakeInput = 0.2f;
            }
            else
            {
                m_vehicle.throttleInput = 0.5f;
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Colliders tagged tagName mark the brake zone, and entering or leaving one switches
        // BrakeZone on or off.
        if (col.tag == tagName)
        {
            BrakeZone = true;
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.tag == tagName)
        {
            BrakeZone = false;
        }
    }
    void OnCollisionStay(Collision col)
    {
        if (col.rigidbody != null)
        {
            otherAI = col.rigidbody.GetComponent<EdysTargetAI>();

            if (otherAI != null)
            {
                // Avoid them for 1 second, this will be reset another physics frame
                // if they are still touching
                m_AvoidOtherCarTime = Time.time + 1;

                // Try a random dodging side and
                // take the other into account
                if (Vector3.Angle(transform.forward, otherAI.transform.position - transform.position) < 90)
                {
                    m_AvoidOtherCarSlowdown = 0;
                }
                else
                {
                    m_AvoidOtherCarSlowdown = 1;
                }

                otherCarLocalDelta = transform.InverseTransformPoint(otherAI.transform.position);
                otherCarAngle = Mathf.Atan2(otherCarLocalDelta.x, otherCarLocalDelta.z);
                // Atan2 is positive when the other car lies to the right (local x > 0), which
                // gives -0.1, so the aim point moves away from that car.
                m_AvoidPathOffset = 0.1f * -Mathf.Sign(otherCarAngle);
            }
        }
    }
}
