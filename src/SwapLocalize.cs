/*
 * Replaces the Localize component with a one-time Translate of its term on the sibling TMP text.
 */
using I2.Loc;
using Gardaro.Localization;
using TMPro;
using UnityEngine;

public class SwapLocalize : MonoBehaviour
{
	private void Awake()
	{
		Localize localize = GetComponent<Localize>();
		string key = localize.Term;
		Destroy(localize);
		
		TMP_Text text = GetComponent<TMP_Text>();
		text.Translate(key);
	}
}
