/*
 * Plays a sound effect when the pointer enters the button and also when the button is selected,
 * through the same callback.
 */
using UnityEngine;
using CatQuest.Data;

[RequireComponent(typeof(UIButtonViewController))]
public class ButtonSound : MonoBehaviour
{
    [SerializeField]
    private SoundData pointerEnterSound;

    private void Start()
    {
        UIButtonViewController uiButtonViewController = GetComponent<UIButtonViewController>();
        uiButtonViewController.AddPointerEnterCallback(PointerEnterCallback);
        uiButtonViewController.AddSelectCallback(PointerEnterCallback);
    }

    public void PointerEnterCallback()
    {
        // No sound assigned means both events stay silent.
        if (pointerEnterSound == null)
        {
            return;
        }

        Contexts.sharedInstance.audio.CreateSFX(pointerEnterSound);
    }
}
