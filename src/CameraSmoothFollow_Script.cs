/*
 * Camera follow that trails the selected car. It keeps a fixed distance behind the car and eases
 * toward its heading and height each frame. LateUpdate runs after the car has moved.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class CameraSmoothFollow_Script : MonoBehaviour
{
    public GameObject[] targetsArray;
    private Transform target;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;
    public float currentHeight;
    public float currentRotationAngle;
    public Quaternion currentRotation;
    public float wantedRotationAngle;
    public float wantedHeight;
    [NonSerialized]
    public static float distance = 16f;
    [NonSerialized]
    public static float height = 6f;

    /// <summary>
    /// The stored selection starts at 1, so a stored 1 picks the first element of targetsArray.
    /// </summary>
    public virtual void Start() => target = targetsArray[PlayerPrefs.GetInt("SelectedPlayerCar") - 1].transform;

    public virtual void LateUpdate()
    {
        if (!target)
            return;
        wantedRotationAngle = target.eulerAngles.y;
        wantedHeight = target.position.y + height;
        currentRotationAngle = transform.eulerAngles.y;
        currentHeight = transform.position.y;
        // The rotation and height close a share of the remaining gap each frame. With
        // rotationDamping 3 at 60 fps, about 5% of the angle difference is closed per frame.
        currentRotationAngle =
            Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        transform.position = target.position;
        // The camera is placed distance units (16) behind the target along the smoothed heading.
        // Then only its height is replaced by the smoothed value.
        transform.position -= currentRotation * Vector3.forward * distance;
        var position = transform.position;
        position.y = currentHeight;
        transform.position = position;
        transform.LookAt(target);
    }
}
