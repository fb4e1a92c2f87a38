// Stand-in for Edy's Vehicle Physics (EVP): the vehicle controller and its camera controller as the
// scripts use them. Fields only; there is no simulation.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float speed;
        public float maxSpeedForward;
        public float steerInput;
        public float throttleInput;
        public float brakeInput;
        public float handbrakeInput;
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
    }
}
