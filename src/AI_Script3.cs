/*
 * Drives a computer car along one of two parallel waypoint routes. FixedUpdate takes a target
 * point from the active waypoint of the current route. UpdateWithTargetPosition steers the front
 * wheels toward that point and pushes the car forward, raising drag on sharp turns and near named
 * waypoints. OnTriggerEnter advances both waypoint chains together. Update raycasts ahead from the
 * front wheels and switches route when an object named "Body" blocks the way. When the car nearly
 * stops, ResetCar turns it back toward the waypoint.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[Serializable]
public class AI_Script3 : MonoBehaviour
{
    public Transform frontLeftWheel;
    public Transform frontRightWheel;
    public Transform backLeftWheel;
    public Transform backRightWheel;
    public GameObject PlayerCar;
    public float wheelForce = 120f;
    /// <summary>
    /// Set by OnCollisionStay and cleared at the end of each drive step, so forward force is only
    /// applied in steps that follow a reported wheel contact.
    /// </summary>
    private bool hasWheelContact;
    /// <summary>
    /// In degrees, since the steering angle is converted from radians before it is clamped.
    /// </summary>
    private float steerMaxAngle = 25f;
    /// <summary>
    /// Both chains advance together in OnTriggerEnter, so switching route keeps the car at the
    /// matching point of the other route.
    /// </summary>
    private WayPoint2 activeWayPoint;
    private WayPoint activeWayPoint2;
    private Transform TempPosition;
    private bool gameFinished;
    /// <summary>
    /// Static, so these values are shared by every instance of this script.
    /// </summary>
    [NonSerialized]
    public static int carPosition;
    [NonSerialized]
    public static int position;
    private bool collion;
    private float _originalRotX;
    private float _originalRotZ;
    private bool onSecondRoute;
    /// <summary>
    /// Stays false until the first waypoint trigger, so ResetCar does nothing before the car has
    /// passed any waypoint.
    /// </summary>
    private bool reset;
    /// <summary>
    /// Allows one route switch while it is 0. It is set to 1 after a switch and returns to 0 when
    /// the next waypoint is reached.
    /// </summary>
    private int path;
    private int route = 1;
    private bool slow;
    [HideInInspector]
    public int layerMask = 256;
    private int time;
    /// <summary>
    /// Time.time minus time minus one; with Time.time 95.5 and time 0 it is 94.5. FinishTime copies
    /// it into RaceFinishTime.
    /// </summary>
    private float timeCount;
    [NonSerialized]
    public static float RaceFinishTime;

    public virtual void Start()
    {
        RaceFinishTime = 0;
        position = 0;
        activeWayPoint = WayPoint2.start;
        activeWayPoint2 = WayPoint.start;
        // Shifts the centre of mass slightly along local x. The inertia tensor is (1,1,2) scaled
        // by mass; a mass of 1000 gives (1000,1000,2000).
        rigidbody.centerOfMass = new Vector3(0.005f, 0, 0);
        rigidbody.inertiaTensorRotation = Quaternion.identity;
        rigidbody.inertiaTensor = new Vector3(1, 1, 2) * rigidbody.mass;
        _originalRotX = transform.rotation.x;
        _originalRotZ = transform.rotation.z;
    }

    public virtual void UpdateWithTargetPosition(Vector3 target)
    {
        if (Timer_Script.startRace && !gameFinished)
        {
            // In local space, atan2(x, z) is the angle between forward and the target, positive to
            // the right. A local target of (5,0,5) gives 45°, which is clamped to 25.
            Vector3 localTarget = transform.InverseTransformPoint(target);
            var steerAngle = Mathf.Atan2(localTarget.x, localTarget.z);
            steerAngle *= Mathf.Rad2Deg;
            steerAngle = Mathf.Clamp(steerAngle, -steerMaxAngle, steerMaxAngle);
            frontLeftWheel.localEulerAngles = new Vector3(0, steerAngle, 0);
            frontRightWheel.localEulerAngles = new Vector3(0, steerAngle, 0);
            // Drag is reset to 0 every step and then raised by the checks below. Later checks
            // overwrite earlier ones: at WayPoint_9 with a 20° steer at speed 25, drag is set to 4
            // and then to 1.2.
            rigidbody.drag = 0;
            if (hasWheelContact)
            {
                rigidbody.AddRelativeForce(0, 0, wheelForce);
                if (Mathf.Abs(steerAngle) > 18 && rigidbody.velocity.magnitude > 10)
                    rigidbody.drag = 4;
                if (activeWayPoint.name == "WayPoint_9" && !slow)
                {
                    if (rigidbody.velocity.magnitude > 20)
                        rigidbody.drag = 1.2f;
                }
                else if (activeWayPoint.name == "WayPoint_36")
                {
                    if (rigidbody.velocity.magnitude > 20)
                        rigidbody.drag = 1.4f;
                }
                else if (activeWayPoint.name == "WayPoint_38")
                {
                    if (rigidbody.velocity.magnitude > 20)
                        rigidbody.drag = 1.4f;
                }
                else if (activeWayPoint.name == "WayPoint_59")
                {
                    if (rigidbody.velocity.magnitude > 20)
                        rigidbody.drag = 1.2f;
                }
                // This check is separate from the chain above, so above speed 80 it overrides any
                // earlier drag with 25.
                if (activeWayPoint.name == "WayPoint_2")
                    if (rigidbody.velocity.magnitude > 80)
                        rigidbody.drag = 25;
            }
            Debug.DrawLine(transform.position, target);
            // Cleared so the next step needs a fresh contact report before it applies force again.
            hasWheelContact = false;
        }
    }

    public virtual void FixedUpdate()
    {
        timeCount = Time.time - time - 1;
        Vector3 target;
        if (!onSecondRoute)
        {
            // onSecondRoute false means the first route is followed; route records which one so
            // ResetCar rotates toward the matching waypoint.
            target = activeWayPoint.CalculateTargetPosition(transform.position);
            route = 1;
        }
        else
        {
            target = activeWayPoint2.CalculateTargetPosition(transform.position);
            route = 2;
        }
        // Runs only while the race has started and this car has not finished.
        UpdateWithTargetPosition(target);
    }

    public virtual void OnTriggerEnter(Collider triggerWaypoint)
    {
        // Both checks run in turn. Entering the active waypoint of either route moves both routes
        // on one step and allows a new route switch.
        if (activeWayPoint.collider == triggerWaypoint && !gameFinished)
        {
            reset = true;
            activeWayPoint = activeWayPoint.next;
            activeWayPoint2 = activeWayPoint2.next;
            path = 0;
        }
        if (activeWayPoint2.collider == triggerWaypoint && !gameFinished)
        {
            reset = true;
            activeWayPoint = activeWayPoint.next;
            activeWayPoint2 = activeWayPoint2.next;
            path = 0;
        }
    }

    public virtual void Update()
    {
        // The ray starts 0.6 above each front wheel and reaches at most 40 units ahead, limited to
        // layerMask.
        var rayDirection = transform.forward * 40;
        var hit = default(RaycastHit);
        if (Physics.Raycast(
                new Vector3(frontLeftWheel.transform.position.x, frontLeftWheel.transform.position.y + 0.6f,
                    frontLeftWheel.transform.position.z), rayDirection, out hit, 40, layerMask) &&
            hit.collider.gameObject.name == "Body" && path == 0)
        {
            // Flips between the routes. Once path is set to 1, the second raycast cannot flip it
            // back before the next waypoint.
            if (onSecondRoute)
                onSecondRoute = false;
            else
                onSecondRoute = true;
            path = 1;
        }
        if (Physics.Raycast(
                new Vector3(frontRightWheel.transform.position.x, frontRightWheel.transform.position.y + 0.6f,
                    frontRightWheel.transform.position.z), rayDirection, out hit, 40, layerMask) &&
            hit.collider.gameObject.name == "Body" && path == 0)
        {
            if (onSecondRoute)
                onSecondRoute = false;
            else
                onSecondRoute = true;
            path = 1;
        }
        // Each frame the speed stays below 4 starts another ResetCar coroutine.
        if (rigidbody.velocity.magnitude < 4)
            StartCoroutine(ResetCar());
    }

    public virtual void OnCollisionStay(Collision collision)
    {
        // A contact on any one of the four wheel colliders counts as ground contact for the next
        // drive step.
        foreach (var contact in collision.contacts)
        {
            if (contact.thisCollider.transform == frontLeftWheel)
                hasWheelContact = true;
            if (contact.thisCollider.transform == frontRightWheel)
                hasWheelContact = true;
            if (contact.thisCollider.transform == backLeftWheel)
                hasWheelContact = true;
            if (contact.thisCollider.transform == backRightWheel)
                hasWheelContact = true;
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Pushes PlayerCar sideways away from this car. If its world x is at or past this car's x,
        // its velocity becomes (8, 0, z+5); otherwise it becomes (-10, 0, z+5). Vertical velocity
        // is zeroed.
        if (collision.collider.name == "FL_Collider")
        {
            if (PlayerCar.rigidbody.position.x >= rigidbody.position.x)
                PlayerCar.rigidbody.velocity =
                    new Vector3(8, 0, PlayerCar.rigidbody.velocity.z + 5);
            if (PlayerCar.rigidbody.position.x < rigidbody.position.x)
                PlayerCar.rigidbody.velocity =
                    new Vector3(-10, 0, PlayerCar.rigidbody.velocity.z + 5);
        }
    }

    public virtual IEnumerator ResetCar()
    {
        // Does nothing before the first waypoint trigger. Distance is measured to the route-1
        // waypoint. Within 10 units the rotation comes from CalculateTargetRotation2, otherwise
        // from CalculateTargetRotation.
        if (reset)
            if (Vector3.Distance(transform.position, activeWayPoint.transform.position) < 10)
            {
                // The route is read after the 3-second wait, so a route switch during the wait
                // changes which waypoint the rotation comes from.
                yield return new WaitForSeconds(3f);
                if (route == 1)
                    rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation2(transform.position));
                else
                    rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation2(transform.position));
            }
            else
            {
                yield return new WaitForSeconds(3f);
                if (route == 1)
                    rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation(transform.position));
                else
                    rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation(transform.position));
            }
    }

    public virtual void FinishTime() => RaceFinishTime = timeCount;

    public virtual void stopCar()
    {
        rigidbody.velocity = Vector3.zero;
        // Stops the car and disables gravity. Nothing in this script turns gravity back on.
        gameObject.rigidbody.useGravity = false;
    }

    public virtual void getPlayerCar(GameObject playerSelectedCar) => PlayerCar = playerSelectedCar;
}
