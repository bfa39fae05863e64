/*
 * A pooled quest-objective marker whose sorting group is set to the World layer once, when the
 * instance is created.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Gardaro.Core;
using Rewired;

public class WorldUIQuestObjectiveViewController : PoolableMonoBehaviour
{
	public Transform arrowTransform;
	public UnityEngine.Rendering.SortingGroup sortingGroup;

	protected internal override void OnCreateInstance()
	{
		sortingGroup.sortingLayerID = Constants.SortingLayer.World;
	}

	protected internal override void OnGetInstance()
	{
	}

	protected internal override void OnReturnInstance()
	{
	}
}
