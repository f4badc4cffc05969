// Stand-in for the car-physics asset (RCC): its settings, the car controller's inputs and the
// dashboard's speed, as plain values. No physics runs.
using UnityEngine;

public class RCC_Settings
{
    public static RCC_Settings instance = new RCC_Settings();

    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float brake;
    public float speed;
    public float handbrakeInput;
}

public class RCC_DashboardInputs : MonoBehaviour
{
    public static float mySpeed;
}
