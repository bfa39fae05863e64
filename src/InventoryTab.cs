/*
 * Turns a left click on its Button into an OnTabSelect dispatch that carries the tab itself, and
 * swaps the tab sprite when told whether it is selected.
 */
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One inventory tab button. A left click dispatches OnTabSelect; TabsViewControllerV2 decides
/// which tab is selected.
/// </summary>
public class InventoryTab : MonoBehaviour
{
	#region Fields

	public Relay<InventoryTab>		OnTabSelect		= new Relay<InventoryTab>();

	[SerializeField]
	private Button					button;

	[SerializeField]
	private Image					buttonImage;

	[SerializeField]
	private Sprite					activeSprite;

	[SerializeField]
	private Sprite					inactiveSprite;

	#endregion

	#region Methods

	/// <summary>
	/// The listener is added here and removed in OnDisable, so a disabled tab never dispatches and
	/// enabling it again does not add a second listener.
	/// </summary>
	private void OnEnable()
	{
		this.button.OnPointerClickAsRelay().AddListener(OnPointerClick);
	}

	private void OnDisable()
	{
		this.button.OnPointerClickAsRelay().RemoveListener(OnPointerClick);
	}

	private void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			this.OnTabSelect.Dispatch(this);
		}
	}

	public void SetSelected(bool selected)
	{
		this.buttonImage.sprite = selected ? this.activeSprite : this.inactiveSprite;
	}

	#endregion
}
