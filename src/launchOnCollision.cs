/*
 * Polls each frame for the game's crashed state and, the first time it is seen, moves the top
 * object to layer 13 and gives this body one impulse.
 */
using System;
using UnityEngine;


[Serializable]
public class launchOnCollision : MonoBehaviour
{
    public Vector3 force;

    private bool hasLaunched;

    public Transform top;

    public launchOnCollision()
    {
    }

    public virtual void Start()
    {
        this.hasLaunched = false;
    }

    public virtual void Update()
    {
        if (!this.hasLaunched && Game.instance.isCrashed())
        {
            this.top.gameObject.layer = 13;
            this.rigidbody.AddForce(this.force, ForceMode.Impulse);
            // This latch stops further impulses on later frames while the game stays crashed.
            this.hasLaunched = true;
        }
    }

    public virtual void Main()
    {
    }

}
