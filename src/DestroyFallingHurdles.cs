using UnityEngine;

public class DestroyFallingHurdles : MonoBehaviour
{
    [HideInInspector]
    public  float destryafter = 10;
    /// <summary>
    /// Destroys the whole GameObject gettime seconds after this call.
    /// </summary>
    public void InvokeDestroy(float gettime)
    {
        destryafter = gettime;
        Invoke("After", destryafter);
    }
    void After()
    {
        Destroy(gameObject);
    }
}
