/*
 * Scrolling credits screen. Awake resets the content position, applies platform visibility and
 * wires the back button. OnShow plays a sound, registers for UI input, resets the position and
 * starts the scroll loop; OnHide unregisters and stops the loop. The Cancel input and the back
 * button both lead to Close, which hides the screen and dispatches OnClose.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using Sigtrap.Relays;
using Entitas;
using Entitas.Unity;

public class CreditsViewController : BaseViewController, IUIInputListener
{
    #region variables
	[SerializeField] float moveSpeed;
	[SerializeField] float startYPosition;
	[SerializeField] float endYPosition;
	[SerializeField] CreditsContentViewController contentViewController;
	[SerializeField] BackButton backButton;
	Coroutine coroutine;
    public Relay OnClose = new Relay();
    #endregion variables

    #region MonoBehaviour   
    private void Awake ()
    {
		InitializeAnimation();
		contentViewController.Initialize();
		InitializeCloseButton();
	}
    private IEnumerator MotionLogic ()
	{
		while (true) {
			// Unscaled delta keeps the scroll running while paused. Example: moveSpeed 100 with a
			// 0.02 s frame moves the content 2 units.
			float yTranslation = moveSpeed * Time.unscaledDeltaTime;
			var position = contentViewController.transform.localPosition;

			position.y += yTranslation;

			// Once the content passes endYPosition it jumps back to startYPosition; this loops
			// only if the end lies above the start for a positive speed.
			if (position.y >= endYPosition) {
				position.y = startYPosition;
			}
			
			contentViewController.transform.localPosition = position;
			yield return null;
		}
	}
    #endregion MonoBehaviour

    void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        switch (action)
        {
            case UIInputActions.Cancel: Close(); break;
        }
    }
    
    private void Close()
    {
        Hide();
        OnClose.Dispatch();
    }

    protected override void OnShow()
    {
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);

        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);

        InitializeAnimation();
		coroutine = StartCoroutine(MotionLogic());
		backButton.UpdateView();
    }

    protected override void OnHide()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);

        // Stops the loop started in OnShow, using the handle stored there.
        StopCoroutine(coroutine);
    }


    private void InitializeCloseButton()
    {
        // Existing listeners are cleared first, so only Close stays attached to the button.
        backButton.OnMenuItemSubmit.RemoveAll(true);
        backButton.OnMenuItemSubmit.AddListener(Close);
    }

	private void InitializeAnimation ()
	{
		var position = contentViewController.transform.localPosition;
		position.y = startYPosition;
		contentViewController.transform.localPosition = position;
	}
}
