/*
 * Tells the game to switch to worldName when a Player-tagged collider enters this trigger, then
 * destroys this component so it switches only once.
 */
using System;
using UnityEngine;


[Serializable]
public class setCurrentLevel : MonoBehaviour
{
	public string worldName;

	public setCurrentLevel()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			Game.instance.setNewWorld(worldName);
			UnityEngine.Object.Destroy(this);
		}
	}

	public virtual void Main()
	{
	}
}
