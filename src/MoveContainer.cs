/*
 * Moves the object from its starting position to pointB, optionally rotates it out to the fx/fy/fz
 * angles and back to ix/iy/iz, then moves it back to the start, and repeats forever. Start waits
 * for each step's nested coroutine to finish, so the steps run one after another and never
 * overlap. Each move and each rotation lasts about `time` seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveContainer : MonoBehaviour
{
    public bool IsMove = true;
    public bool IsRotate;
    public bool IsRotateWait;
    public Vector3 pointB;
    public float TimeToWait = 5f;
    public float time;

    public float ix;
    public float iy;
    public float iz;
    public float fx;
    public float fy;
    public float fz;

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine. pointA is read only once, so moving the
    /// object later doesn't change where it returns to.
    /// </summary>
    private IEnumerator Start()
    {
        //Pivot's position
        Vector3 pointA = transform.position;
        while (true)
        {
            if (IsMove)
                yield return StartCoroutine(MoveObject(transform, pointA, pointB, time));
            if (IsRotate)
            {
                yield return StartCoroutine(RotateContainer(true));
                yield return StartCoroutine(RotateContainer(false));
            }
            if (IsMove)
                yield return StartCoroutine(MoveObject(transform, pointB, pointA, time));
        }
    }


    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        // The int overload excludes the upper bound, so the pause before each move is 3 to 6 whole
        // seconds.
        yield return new WaitForSeconds(Random.Range(3, 7));
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            // With time 4, rate is 0.25, so i passes 1 after about four seconds; Lerp clamps i, so
            // the last frame lands exactly on endPos.
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
        yield return new WaitForSeconds(TimeToWait);
    }
    IEnumerator RotateContainer(bool toFinal)
    {
        if (IsRotateWait)
            yield return new WaitForSeconds(Random.Range(5, 7));
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            // The outward leg lerps from the current rotation each frame, so it eases in; the
            // return leg lerps between the fixed final and initial angles.
            if (toFinal)
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(fx, fy, fz), i);
            else
                transform.rotation = Quaternion.Lerp(Quaternion.Euler(fx, fy, fz), Quaternion.Euler(ix, iy, iz), i);
            yield return null;
        }

    }
}
