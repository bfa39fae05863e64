using DG.Tweening;
using UnityEngine;
using Sirenix.OdinInspector;
using Sigtrap.Relays;

#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class CollectibleSpawner : MonoBehaviour
{
	[OnValueChanged("Refresh")]
	public Collectible.CollectibleType type;
	public int amount;
	private Collectible collectible;
	private bool collected;

	public CollectibleSpawner()
	{
	}

	public void Spawn()
	{
		GameObject prefab = (type == Collectible.CollectibleType.GOLD) ? Contexts.sharedInstance.config.gameConfig.value.prefabs.gold : Contexts.sharedInstance.config.gameConfig.value.prefabs.exp;

		if (!collected)
		{
			collectible = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<Collectible>(prefab);
			collectible.transform.position = transform.position;
			collectible.UpdateSkin(collectible.transform.position);
			collectible.amount = amount;
			collectible.UpdateSorting();
			collectible.EndOfMovementCallBack();
			collectible.OnCollect.AddListener(OnCollect);
		}
	}

	public void Despawn()
	{
		if (!collected && collectible != null)
		{
			collectible.OnCollect.RemoveListener(OnCollect);
			collectible.Destroy();
			collectible = null;
		}
	}

	private void OnCollect()
	{
		collectible.OnCollect.RemoveListener(OnCollect);
		collected = true;
	}
}
