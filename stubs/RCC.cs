// Stand-in for the Realistic Car Controller asset: only the settings and the camera state that the
// game's scripts set and read; no car is driven and nothing is drawn.
using UnityEngine;

public class RCC_Settings
{
    public enum BehaviorType { Custom, Racing, Fun, Drift, Simulator, SemiArcade }

    static RCC_Settings settings;
    public BehaviorType behaviorType;
    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;

    public static RCC_Settings Instance
    {
        get { return settings = settings ?? new RCC_Settings(); }
    }

    public static RCC_Settings instance
    {
        get { return Instance; }
    }

    public static void Reset()
    {
        settings = null;
    }
}

public class RCC_Camera : MonoBehaviour
{
    public float distance = 6;
    public float height = 2;
    public float LocalHeight = 2;
    public int cameraSwitchCount;
}
