/*
 * Lets an animation event on the clip run collection through the linked Collectible.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class CollectibleAnimationEventHandler : MonoBehaviour
{
	public Collectible		collectible;

	public void OnCollect()
	{
		collectible.ExecuteCollection();
	}

	public void EnableCollection()
	{
	}
}
