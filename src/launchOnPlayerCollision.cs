/*
 * When a Player-tagged collider enters this trigger and the game is not crashed, pushes this body
 * with an impulse scaled by the player's current slow-down effect. With randomX set, the x push is
 * drawn between XMin and XMax and sent left or right on a coin flip, keeping force's y and z;
 * otherwise the whole force vector is used.
 */
using System;
using UnityEngine;


[Serializable]
public class launchOnPlayerCollision : MonoBehaviour
{
    public Vector3 force;

    public bool randomX;

    public float XMin;

    public float XMax;

    public launchOnPlayerCollision()
    {
    }

    public virtual void OnTriggerEnter(Collider collisionInfo)
    {
        if (collisionInfo.collider.CompareTag("Player") && Game.instance.currentState != PlayState.Crashed)
        {
            if (randomX)
            {
                // Integer Range excludes its maximum, so this yields 0 or 1, giving an even
                // left/right choice.
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    // Every component is scaled by currentSlowDownEffect; a value of 0 gives no
                    // push.
                    rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(XMin, XMax) * Game.instance.PlayerMovementScript.currentSlowDownEffect, force.y * Game.instance.PlayerMovementScript.currentSlowDownEffect, force.z * Game.instance.PlayerMovementScript.currentSlowDownEffect), ForceMode.Impulse);
                }
                else
                {
                    rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(-XMin, -XMax) * Game.instance.PlayerMovementScript.currentSlowDownEffect, force.y * Game.instance.PlayerMovementScript.currentSlowDownEffect, force.z * Game.instance.PlayerMovementScript.currentSlowDownEffect), ForceMode.Impulse);
                }
            } else {
                rigidbody.AddForce( force * Game.instance.PlayerMovementScript.currentSlowDownEffect, ForceMode.Impulse);
            }
        }
    }

    public virtual void Main()
    {
    }

}
