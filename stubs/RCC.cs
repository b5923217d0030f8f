// Stand-in for the car-controller asset: its steering settings and the car component's control switch.
public class RCC_Settings
{
	public static RCC_Settings instance { get; } = new RCC_Settings();

	public bool useSteeringWheelForSteering;
	public bool useAccelerometerForSteering;
}

public class RCC_CarControllerV3 : UnityEngine.MonoBehaviour
{
	public bool canControl = true;
}
