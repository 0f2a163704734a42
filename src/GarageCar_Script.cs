/*
 * Drives the car shown in the garage with two front wheel colliders and a gear box. Each frame it
 * sets drag from speed, derives engine RPM from wheel RPM and the current gear, shifts gears, and
 * applies torque scaled by the static speedFactor. freezeCar locks the body and zeroes that
 * factor.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GarageCar_Script : MonoBehaviour
{
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public float[] GearRatio;
    public int CurrentGear;
    public float EngineTorque = 600f;
    public float MaxEngineRPM = 3000f;
    public float MinEngineRPM = 1000f;
    [NonSerialized]
    public static float speedFactor;
    private float EngineRPM;
    private float originalWidth = 1024f;
    private float originalHeight = 768f;
    private Vector3 scale;
    public GUISkin skin;
    [NonSerialized]
    public static bool freezeCar;

    public virtual void Start() => rigidbody.centerOfMass = new Vector3(-0.013f, 0, 0);

    public virtual void Update()
    {
        // Drag grows with speed: 50 units per second gives 0.2.
        rigidbody.drag = rigidbody.velocity.magnitude / 250;
        // The average front wheel RPM times the current gear ratio; 500 RPM at ratio 4 gives 2000.
        EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
        ShiftGears();
        // Torque is applied before speedFactor is updated below, so a freezeCar change affects
        // torque from the next frame on.
        FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * speedFactor;
        FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * speedFactor;
        if (freezeCar)
        {
            speedFactor = 0;
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
        else
        {
            speedFactor = 2.5f;
            rigidbody.constraints = RigidbodyConstraints.None;
        }
    }

    /// <summary>
    /// At or above MaxEngineRPM, picks the lowest gear whose ratio keeps the left wheel's RPM under
    /// the maximum. At or below the minimum, picks the highest gear above it. With ratios [4,2,1]
    /// and 800 wheel RPM in gear 0, RPM is 3200, so gear 1 (1600) is chosen.
    /// </summary>
    public virtual void ShiftGears()
    {
        int targetGear;
        if (EngineRPM >= MaxEngineRPM)
        {
            targetGear = CurrentGear;
            for (var gear = 0; gear < GearRatio.Length; gear++)
                if (FrontLeftWheel.rpm * GearRatio[gear] < MaxEngineRPM)
                {
                    targetGear = gear;
                    break;
                }
            CurrentGear = targetGear;
        }
        if (EngineRPM <= MinEngineRPM)
        {
            targetGear = CurrentGear;
            for (var gear = GearRatio.Length - 1; gear >= 0; gear--)
                if (FrontLeftWheel.rpm * GearRatio[gear] > MinEngineRPM)
                {
                    targetGear = gear;
                    break;
                }
            CurrentGear = targetGear;
        }
    }
}
