// Stand-in for the RCC car-physics asset: the controller's settings and the camera's target as plain
// fields. No physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
    public float maxspeed;
    public float engineTorque;
    public float downForce;
    public float brakeTorque;
    public float steerAngle;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}
