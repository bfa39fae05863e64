/*
 * Toggles two credit-content objects by platform; nothing changes until Initialize runs, which
 * CreditsViewController calls from its Awake.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class CreditsContentViewController : MonoBehaviour
{
	[SerializeField] GameObject appleSpacing;
	[SerializeField] GameObject appleGroup;

	public void Initialize()
	{
		// appleの記載はmac、ios、tvos時のみ表示
		var platform = Contexts.sharedInstance.config.platform.value;
		bool isSpecificShowPlatform = platform == Platform.iOS || platform == Platform.MacOS || platform == Platform.tvOS;
		appleSpacing.SetActive( isSpecificShowPlatform );
		appleGroup.SetActive( isSpecificShowPlatform );
	}
}
