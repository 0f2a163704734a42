using System;

/// <summary>
/// The rivals' first route.
/// </summary>
[Serializable]
public class WayPoint2 : WayPointChain<WayPoint2>
{
}
