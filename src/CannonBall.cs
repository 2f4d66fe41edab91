using UnityEngine;

public class CannonBall : MonoBehaviour
{
    public GameObject Ball;
    public Transform point;
    public float speed = 10;
    float NextFire = 1;
    float rate = 2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The first shot comes at one second of game time, then one every rate seconds: 1, 3, 5
        // and so on.
        if (Time.time > NextFire)
        {
            NextFire = Time.time + rate;

            Debug.Log("Fire");
           var bullet = Instantiate(Ball, point.transform.position, Ball.transform.rotation);
            // Ball must carry a Rigidbody. The direction is this object's local forward.
            bullet.GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, 0, speed));
        }
    }
}
