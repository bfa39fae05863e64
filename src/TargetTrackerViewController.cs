using Com.LuisPedroFonseca.ProCamera2D;
using Gardaro.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pooled screen marker for a moving target: the cat, the dog or a quest objective. While the
/// target is off screen the marker sits on the screen edge, distance pixels in, with its arrow
/// turned toward the target; an objective in view is marked in place unless hideInView is set.
/// TargetTrackerUpdateSystem moves it each frame while its owner has it turned on and the GUI's
/// global tracker setting allows it.
/// </summary>
public class TargetTrackerViewController : PoolableMonoBehaviour
{
	public enum TrackerType
	{
		PlayerCat,
		PlayerDog,
		Objective
	}

	[SerializeField] private CanvasGroup canvasGroup;
	[SerializeField] private Image icon;
	[SerializeField] private Transform arrow;
	[SerializeField] private Sprite catSprite;
	[SerializeField] private Sprite dogSprite;
	[SerializeField] private Sprite objectiveSprite;

	/// <summary>
	/// On only while both the owner's TurnOn and the global tracker setting are on.
	/// </summary>
	public bool internalOn { get; private set; }

	private bool isOn;
	private bool globalOn;
	private Transform target;
	private float distance;
	private bool hideInView;
	private GUIEntity entity;

	protected internal override void OnCreateInstance()
	{
	}

	/// <summary>
	/// A tracker handed out starts on and hidden, under the GUI's quest arrow anchor, with an
	/// entity that lets TargetTrackerUpdateSystem reach it.
	/// </summary>
	protected internal override void OnGetInstance()
	{
		transform.SetParent(Contexts.sharedInstance.gUI.gUIBase.value.questArrowAnchor, false);
		isOn = true;
		globalOn = true;
		internalOn = true;
		SetVisible(false);
		entity = Contexts.sharedInstance.gUI.CreateTargetTrackerUpdateEntity(this);
	}

	protected internal override void OnReturnInstance()
	{
		entity.Destroy();
		entity = null;
		target = null;
		internalOn = false;
		SetVisible(false);
	}

	/// <summary>
	/// Calling it again, as a player swap does, only changes the target and the icon.
	/// </summary>
	public void InitializeWithMovingTarget(TrackerType trackerType, Transform target, float distance = 100f, bool hideInView = false)
	{
		this.target = target;
		this.distance = distance;
		this.hideInView = hideInView;

		switch (trackerType)
		{
			case TrackerType.PlayerCat:
				icon.sprite = catSprite;
				break;
			case TrackerType.PlayerDog:
				icon.sprite = dogSprite;
				break;
			default:
				icon.sprite = objectiveSprite;
				break;
		}
	}

	public void TurnOn(bool on)
	{
		isOn = on;
		UpdateInternalState();
	}

	public void UpdateWithGlobalState(bool on)
	{
		globalOn = on;
		UpdateInternalState();
	}

	private void UpdateInternalState()
	{
		internalOn = isOn && globalOn;
		if (!internalOn)
		{
			SetVisible(false);
		}
	}

	/// <summary>
	/// Places the marker for this frame, converting through the game camera and the canvas camera
	/// as GUIBase.WorldToCanvasPoint does.
	/// </summary>
	public void OnUpdate()
	{
		if (target == null)
		{
			SetVisible(false);
			return;
		}

		GUIBase gui = Contexts.sharedInstance.gUI.gUIBase.value;
		bool inView = gui.PositionInView(target.position);
		if (inView && hideInView)
		{
			SetVisible(false);
			return;
		}

		Vector3 screenPosition = ProCamera2D.Instance.GameCamera.WorldToScreenPoint(target.position);
		if (!inView)
		{
			// Moves the point along the line from the screen centre until it lies on the rectangle
			// distance pixels inside the screen edge.
			Vector2 center = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Vector2 direction = new Vector2(screenPosition.x - center.x, screenPosition.y - center.y);
			float halfWidth = Mathf.Max(0f, center.x - distance);
			float halfHeight = Mathf.Max(0f, center.y - distance);
			float scaleX = direction.x != 0f ? halfWidth / Mathf.Abs(direction.x) : float.MaxValue;
			float scaleY = direction.y != 0f ? halfHeight / Mathf.Abs(direction.y) : float.MaxValue;
			float scale = Mathf.Min(scaleX, scaleY);
			screenPosition.x = center.x + direction.x * scale;
			screenPosition.y = center.y + direction.y * scale;

			arrow.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
		}
		arrow.gameObject.SetActive(!inView);

		transform.position = gui.mainCanvas.worldCamera.ScreenToWorldPoint(screenPosition);
		SetVisible(true);
	}

	private void SetVisible(bool visible)
	{
		canvasGroup.alpha = visible ? 1f : 0f;
	}
}
