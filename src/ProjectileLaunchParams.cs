/*
 * Launch settings passed by reference to each spawned projectile: skin and motion assets edited
 * inline, plus an arming time that defaults to 0 and a lifetime that defaults to 30.
 */
using System;
using CatQuest.Data;
using UnityEngine;
using Sirenix.OdinInspector;

[Serializable]
public class ProjectileLaunchParams
{
	[InlineEditor(InlineEditorModes.GUIOnly, Expanded = false)]
	[ValidateInput("ValidateProjectileSkinData", InfoMessageType = InfoMessageType.Error)]
	[InlineButton("CreateProjectileSkinData", "Create")]
	public ProjectileSkinData_Basic projectileSkinData;
	[InlineEditor(InlineEditorModes.GUIOnly, Expanded = false)]
	public ProjectileMotionData projectileMotionData;
	public float armingTime = 0.0f;
	public float lifetime = 30.0f;
}
