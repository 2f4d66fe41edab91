using UnityEngine;

public class RotateAoundAndLookAt : MonoBehaviour
{
    public Transform target;
    public float rotationspeed = 0.1f;
   
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Looks first, then orbits, so the facing lags the orbit by one frame's rotation.
        transform.LookAt(target.position);
        // RotateAround takes degrees, so this is 0.1 degrees per second by default.
        transform.RotateAround(target.position, Vector3.up, rotationspeed * Time.deltaTime);
    }
}
