/*
 * Shows one of several quest-status sprites on a sprite renderer, chosen by a MetaIconType. The
 * pool hooks do nothing, so the sprite and the enabled state persist between uses.
 */
using Gardaro.Core;
using UnityEngine;

public class WorldUIMetaIconViewController : PoolableMonoBehaviour
{
	[SerializeField] private SpriteRenderer iconSpriteRenderer;

	[Header("[ Sprites ]")]
	[SerializeField] private Sprite mainQuestAvailable;
	[SerializeField] private Sprite sideQuestAvailable;
	[SerializeField] private Sprite @new;
	[SerializeField] private Sprite inProgress;
	[SerializeField] private Sprite bookKeeper;

	protected internal override void OnCreateInstance()
	{
	}

	protected internal override void OnGetInstance()
	{
	}

	protected internal override void OnReturnInstance()
	{
	}

	public void ShowIcon(MetaIconType type)
	{
		// Re-enabling here undoes HideIcon, which only disables the renderer and keeps the sprite.
		iconSpriteRenderer.enabled = true;

		switch (type)
		{
			case MetaIconType.MainQuestAvailable:
				{
					iconSpriteRenderer.sprite = mainQuestAvailable;
					break;
				}
			case MetaIconType.SideQuestAvailable:
				{
					iconSpriteRenderer.sprite = sideQuestAvailable;
					break;
				}
			case MetaIconType.New:
				{
					iconSpriteRenderer.sprite = @new;
					break;
				}
			case MetaIconType.InProgress:
				{
					iconSpriteRenderer.sprite = inProgress;
					break;
				}
			case MetaIconType.BookKeeper:
				{
					iconSpriteRenderer.sprite = bookKeeper;
					break;
				}
			default:
				{
					// Any enum value without a case, including one added later, throws instead of
					// showing a stale sprite.
					throw new UnityException("WorldUIMetaIconViewController::ShowIcon - unsupported MetaIconType");
				}
		}
	}

	public void HideIcon()
	{
		iconSpriteRenderer.enabled = false;
	}
}
