using System;
using UnityEngine;

/// <summary>
/// A waypoint of a rival's route; next links the chain, the last back to the first. Each chain
/// class gets its own static start, set in Awake by the waypoint marked isStart.
/// </summary>
[Serializable]
public class WayPointChain<T> : MonoBehaviour where T : WayPointChain<T>
{
    [NonSerialized]
    public static T start;
    public T next;
    public bool isStart;

    public virtual void Awake()
    {
        if (isStart)
            start = (T)this;
    }

    public virtual Vector3 CalculateTargetPosition(Vector3 position) => transform.position;

    public virtual Quaternion CalculateTargetRotation(Vector3 position) => Quaternion.LookRotation(transform.position - position);

    public virtual Quaternion CalculateTargetRotation2(Vector3 position) => Quaternion.LookRotation(next.transform.position - position);
}

/// <summary>
/// The rivals' second route.
/// </summary>
[Serializable]
public class WayPoint : WayPointChain<WayPoint>
{
}
