/*
 * Swaps the sprites of a fixed set of renderers to match the current game environment, picking one
 * sprite array per environment.
 */
using System;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class SkinnedVFX : MonoBehaviour
{
    [SerializeField]
	private SpriteRenderer[]		spriteRenderers;
	
	[SerializeField]
	private Sprite[]		grasslandSprites;
	[SerializeField]
	private Sprite[]        desertSprites;
	[SerializeField]
	private Sprite[]        dungeonSprites;
	
	public void UpdateSkin()
	{
		Sprite[]	sprites = null;
		
		// Any environment other than Grassland or Desert falls through to the dungeon sprites.
		if(Contexts.sharedInstance.gameState.environment.value == CQ2.Environment.Grassland)
		{
			sprites = grasslandSprites;
		}
		else if(Contexts.sharedInstance.gameState.environment.value == CQ2.Environment.Desert)
		{
			sprites = desertSprites;
		}
		else 
		{
			sprites = dungeonSprites;
		}

		// Sprites match renderers by index, so each chosen array needs at least as many entries as
		// spriteRenderers.
		for(int i = 0; i < spriteRenderers.Length; ++i)
		{
			spriteRenderers[i].sprite = sprites[i];
		}
	}
}
