/*
 * Each ChangeCamera call steps the view through the RCC chase camera and five extra cameras, using
 * CurrentCamera as a step counter that is raised before it is tested. gameovercamerachange
 * switches back to the RCC camera in its raised view without changing the counter.
 */
using UnityEngine;

public class PlayerCameraHandler : MonoBehaviour
{

    public GameObject rcccamera;
    public GameObject[] Cameras;
    /// <summary>
    /// Starts at 1 and is raised first, so the first press gives 2 and turns on Cameras[0]. Steps 2
    /// to 6 walk from Cameras[0] to Cameras[4], so the array needs at least five entries.
    /// </summary>
    int CurrentCamera = 1;

    public void ChangeCamera()
    {
        CurrentCamera++;
        if (CurrentCamera == 1)
        {
            RCC_Camera camera = (RCC_Camera)FindObjectOfType(typeof(RCC_Camera));
            camera.height = camera.LocalHeight;
        }
        else if (CurrentCamera == 2)
        {
            Cameras[0].SetActive(true);
            rcccamera.SetActive(false);
        }
        else if (CurrentCamera == 3)
        {
            Cameras[0].SetActive(false);
            Cameras[1].SetActive(true);
        }
        else if (CurrentCamera == 4)
        {
            Cameras[1].SetActive(false);
            Cameras[2].SetActive(true);
        }
        else if (CurrentCamera == 5)
        {
            Cameras[2].SetActive(false);
            Cameras[3].SetActive(true);
        }
        else if (CurrentCamera == 6)
        {
            Cameras[3].SetActive(false);
            Cameras[4].SetActive(true);
        }
        else if (CurrentCamera == 7)
        {
            // Step 7 brings the RCC camera back with switch count 1; step 8 sets the count to 0
            // and raises the camera 15 above LocalHeight.
            rcccamera.SetActive(true);
            RCC_Camera camera = (RCC_Camera)FindObjectOfType(typeof(RCC_Camera));
            Cameras[4].SetActive(false);
            camera.cameraSwitchCount = 1;
        }
        else if (CurrentCamera == 8)
        {
            RCC_Camera camera = (RCC_Camera)FindObjectOfType(typeof(RCC_Camera));
            camera.cameraSwitchCount = 0;
            camera.height = camera.LocalHeight + 15f;
            // Resetting to 0 makes the next press step 1, which restores the normal LocalHeight
            // and starts the cycle again.
            CurrentCamera = 0;
        }
    }

    public void gameovercamerachange()
    {
        foreach (GameObject go in Cameras)
        {
            go.SetActive(false);
        }
        rcccamera.SetActive(true);
        RCC_Camera camera = (RCC_Camera)FindObjectOfType(typeof(RCC_Camera));
        camera.cameraSwitchCount = 0;
        camera.height = camera.LocalHeight + 15f;

    }
}
