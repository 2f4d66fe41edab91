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
			if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(touch.fingerId))
			{
			switch (touch.phase)
			{
			case TouchPhase.Began:
			// The touch point becomes the world point 10 units in front of the main camera.
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));
			break;
			case TouchPhase.Moved:
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 10));
			break;
			case TouchPhase.Ended:
            break;
			}
			}
        }
    }

}
