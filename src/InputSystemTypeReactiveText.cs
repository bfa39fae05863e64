/*
 * Shows one of two localized terms, depending on whether the current input system type is Touch;
 * every other type gets the console term. On enable it applies the current type at once, then
 * listens for changes until disabled.
 */
using UnityEngine;
using TMPro;
using I2.Loc;

public class InputSystemTypeReactiveText : MonoBehaviour, IAnyInputSystemTypeListener
{
	[SerializeField] private TextMeshProUGUI textMesh;
	[TermsPopup("Script"), SerializeField] private string touchInputSystemTerm;
	[TermsPopup("Script"), SerializeField] private string consoleInputSystemTerm;

	private void OnEnable()
	{
		var inputContext = Contexts.sharedInstance.input;

		// The current value is applied before subscribing, so the text is correct even if no
		// change event follows.
		OnAnyInputSystemType(inputContext.inputSystemTypeEntity, inputContext.inputSystemType.value);

		inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
	}

	private void OnDisable()
	{
		var inputContext = Contexts.sharedInstance.input;

		// The listener is removed only while the context still has the input-system-type entity to
		// remove it from.
		if (inputContext.hasInputSystemType)
		{
			inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);
		}
	}

	public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
	{
		textMesh.text = value == InputSystemType.Touch ? LocalizationHelper.Translate(touchInputSystemTerm) : LocalizationHelper.Translate(consoleInputSystemTerm);
	}
}
