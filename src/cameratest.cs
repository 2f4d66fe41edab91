using UnityEngine;

public class cameratest : MonoBehaviour
{

    public Transform target;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target.transform.position);

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

			// Touches over UI elements are ignored, so buttons do not move the camera.
			if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
			{
			switch (touch.phase)
			{
			case TouchPhase.Began:
			// Screen pixel coordinates are written as a world position, with z fixed at 10.
			transform.position = new Vector3(touch.position.x, touch.position.y, 10);
			break;
			case TouchPhase.Moved:
			transform.position = new Vector3(touch.position.x, touch.position.y, 10);
			break;
			case TouchPhase.Ended:
            break;
			}
			}
        }
    }

}
