/*
 * Lets a caller swap backdrops through the linked ActiveVehicles.
 */
using UnityEngine;

public class ChangeBg : MonoBehaviour
{
    public ActiveVehicles av;
    public void ChangeBgNow()
    {
        av.Fading();

    }
}
