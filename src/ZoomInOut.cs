/*
 * Every frame, the UI element's scale moves 5% of the way toward endscale, so it eases in and its
 * speed depends on frame rate. When a 2D collider tagged InFocus enters, the target becomes full
 * size and that collider's sound plays; when it leaves, the target returns to 0.8.
 */
using UnityEngine;

public class ZoomInOut : MonoBehaviour
{

    RectTransform rt;
    Vector2 endscale;
    // Use this for initialization
    void Start()
    {
        rt = GetComponent<RectTransform>();
        endscale = new Vector2(.8f, .8f);
    }

    // Update is called once per frame
    void Update()
    {
        rt.localScale = Vector2.Lerp(rt.localScale, endscale, .05f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("InFocus"))
        {
            endscale = new Vector2(1.0f, 1.0f);
            other.GetComponent<AudioSource>().Play();
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("InFocus"))
        {
            endscale = new Vector2(.8f, .8f);
        }
    }
}
