/*
 * Multiplies a UI object's scale at start by a factor taken from the camera preset's UI scale
 * table for the selected option. The authored scale is cached in Awake, so scaling always starts
 * from it and never compounds.
 */
using System;
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;

public class UseUIScale : MonoBehaviour
{
	[Serializable]
	public enum ScaleOption
	{
		None,
		SkillUI,
		PlayerHUD,
		WorldButton,
		InventoryButton,
		Menus,
		Panels,
		Keyart
	}

	public ScaleOption option;

	private Vector3 cachedLocalScale;

	private void Awake()
	{
		cachedLocalScale = base.transform.localScale;
	}

	private void Start()
	{
		base.transform.localScale = cachedLocalScale * GetUIScale();
	}

	private float GetUIScale()
	{
		CameraPreset.UIScale uiScales = Contexts.sharedInstance.config.cameraPreset.value.uiScales;
		float aspectRatio = (float)Screen.width / Screen.height;
		switch (option)
		{
		case ScaleOption.SkillUI:
			// On screens 2.1:1 or wider, for example 2560x1080 (about 2.37), the skill UI keeps
			// its authored size.
			if (aspectRatio >= 2.1f)
			{
				return 1f;
			}
			return uiScales.skillUI;
		case ScaleOption.PlayerHUD:
			return uiScales.playerHUD;
		case ScaleOption.WorldButton:
			return uiScales.worldButton;
		case ScaleOption.InventoryButton:
			return uiScales.inventoryButton;
		case ScaleOption.Menus:
			return uiScales.menus;
		case ScaleOption.Panels:
			return uiScales.panels;
		case ScaleOption.Keyart:
			return uiScales.keyart;
		default:
			// None, and any value not listed, keeps the authored size.
			return 1f;
		}
	}

	/// <summary>
	/// An inspector button that previews a scale against the cached base, so it relies on Awake
	/// having run.
	/// </summary>
	[Button]
	private void SetScale(float scale = 1f)
	{
		base.transform.localScale = cachedLocalScale * scale;
	}
}
