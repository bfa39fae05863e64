/*
 * A pooled ground marker for an attack, in which an inner circle grows inside a range circle as
 * progress goes from 0 to 1.
 */
using UnityEngine;
using DG.Tweening;
using Gardaro.Core;
using Sirenix.OdinInspector;

public class AttackTell : PoolableMonoBehaviour
{
	public UnityEngine.Rendering.SortingGroup	sortingGroup;

	public Transform			rangeCircleTransform;
	public Transform			durationCircleTransform;

	[Range(0, 1)]
	[OnValueChanged("UpdateProgress", includeChildren: false)]
	public float					progress;
	
	public void UpdateProgress(float t)
	{
		progress = t;
		// The inner circle is scaled relative to the range circle. For example, progress 0.5 with
		// a range scale of (2, 2, 1) gives (1, 1, 0.5).
		durationCircleTransform.localScale = progress * rangeCircleTransform.localScale;
	}
	
	protected internal override void OnCreateInstance()
	{
		// This runs once when the pool creates the instance, so the marker draws on the Road
		// sorting layer.
		this.sortingGroup.sortingLayerID = Constants.SortingLayer.Road;
	}
    protected internal override void OnGetInstance() {}
    protected internal override void OnReturnInstance() {}
}
