/*
 * Swings the object about X between minAngle and maxAngle while Y and Z stay fixed. Each swing
 * takes one second, and the end pose holds until RotationTime passes WaitTime; then the ends swap.
 */
using UnityEngine;

public class pendulum : MonoBehaviour
{
    public float yAngle;
    public float zAngle;
    public float minAngle = 30f;
    public float maxAngle = -160f;
    public float WaitTime = 3f;
    float RotationTime = 1;

    void Update()
    {

        // LerpAngle clamps its factor and takes the shorter way round, so 30 to -160 passes
        // through 180 rather than 0. Because RotationTime starts at 1, the first frame sits at
        // maxAngle.
        float newAngle = Mathf.LerpAngle(minAngle, maxAngle, RotationTime);
        transform.eulerAngles = new Vector3(newAngle, yAngle, zAngle);

        RotationTime += Time.deltaTime;
        if (RotationTime > WaitTime)
        {
            float temp = maxAngle;
            maxAngle = minAngle;
            minAngle = temp;
            RotationTime = 0;
        }
    }
}
