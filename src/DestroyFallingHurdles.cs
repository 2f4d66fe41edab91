using UnityEngine;

public class DestroyFallingHurdles : MonoBehaviour
{
    [HideInInspector]
    public  float destryafter = 10;
    /// <summary>
    /// Destroys the whole GameObject delay seconds after this call.
    /// </summary>
    public void InvokeDestroy(float delay)
    {
        destryafter = delay;
        Invoke("After", destryafter);
    }
    void After()
    {
        Destroy(gameObject);
    }
}
