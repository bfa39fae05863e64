/*
 * Renders the cat and dog characters through their own cameras into two 500x500 render textures
 * that are shown on UI raw images. Awake creates the textures and starts with cameras and
 * animators off; Enable and Disable switch both cameras and both animators together. OnDisable
 * detaches the textures from the cameras and releases them.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryCharacterRenderer : MonoBehaviour
{
    [Header("[ Targets ]")]
    [SerializeField]
    private RawImage catCharacterImage;
    [SerializeField]
    private RawImage dogCharacterImage;
    [SerializeField]
    private Camera catCamera;
    [SerializeField]
    private Camera dogCamera;
    [SerializeField]
    private Animator catAnimator;
    [SerializeField]
    private Animator dogAnimator;
    private RenderTexture catRenderTexture;
    private RenderTexture dogRenderTexture;
    private SavedGame savedGame;

    private void Awake()
    {
        this.catRenderTexture = new RenderTexture(500, 500, 0, RenderTextureFormat.ARGB32);
        this.dogRenderTexture = new RenderTexture(500, 500, 0, RenderTextureFormat.ARGB32);
        this.catCamera.targetTexture = this.catRenderTexture;
        this.dogCamera.targetTexture = this.dogRenderTexture;

        Disable();
    }

    public void Enable()
    {
        this.catCharacterImage.texture = catRenderTexture;
        this.dogCharacterImage.texture = dogRenderTexture;
        // The camera targets are set again here because OnDisable clears them, so an Enable after
        // the component was disabled reconnects the same textures.
        this.catCamera.targetTexture = this.catRenderTexture;
        this.dogCamera.targetTexture = this.dogRenderTexture;
        dogCamera.enabled = catCamera.enabled = true;
        dogAnimator.enabled  = catAnimator.enabled = true;
    }

    public void Disable()
    {
        dogCamera.enabled = catCamera.enabled = false;
        dogAnimator.enabled  = catAnimator.enabled = false;
    }

    private void OnDisable()
    {
        Debug.Log("Releasing render textures!");
        Disable();
        // Each camera is detached before its texture is released, so neither camera keeps
        // rendering into a freed target.
        this.catCamera.targetTexture = null;
        this.catRenderTexture.Release();
        this.dogCamera.targetTexture = null;
        this.dogRenderTexture.Release();
    }
}
