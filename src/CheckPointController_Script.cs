/*
 * Records which checkpoint each car last entered. The checkpoint number is parsed from this
 * object's name and stored in the static field that matches the car's tag.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CheckPointController_Script : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other)
    {
        // Each tag is checked separately. A checkpoint named "7" stores 7 for whichever tagged car
        // touched it.
        if (other.CompareTag("playerCar"))
            carsController_Script.player_checkPoint = UnityBuiltins.parseInt(transform.name);
        if (other.CompareTag("enemyCar1"))
            carsController_Script.enemy1_checkPoint = UnityBuiltins.parseInt(transform.name);
        if (other.CompareTag("enemyCar2"))
            carsController_Script.enemy2_checkPoint = UnityBuiltins.parseInt(transform.name);
        if (other.CompareTag("enemyCar3"))
            carsController_Script.enemy3_checkPoint = UnityBuiltins.parseInt(transform.name);
        if (other.CompareTag("enemyCar4"))
            carsController_Script.enemy4_checkPoint = UnityBuiltins.parseInt(transform.name);
        if (other.CompareTag("enemyCar5"))
            carsController_Script.enemy5_checkPoint = UnityBuiltins.parseInt(transform.name);
    }
}
