/*
 * Moves the object 32 units up over 20 seconds, then back down over 20 seconds; when each tween
 * finishes, it starts the other.
 */
using UnityEngine;
using DG.Tweening;

public class ShadowMover : MonoBehaviour
{

    void Start()
    {

    }


    void Go()
    {

        transform.DOMove(transform.position + new Vector3(0, 32, 0), 20f).OnComplete(GoBack);

    }

    void GoBack()
    {
        transform.DOMove(transform.position + new Vector3(0, -32, 0), 20f).OnComplete(Go);
    }
}
