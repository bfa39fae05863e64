/*
 * Displays one gamepad glyph at the sprite's native size, pivoted on the sprite's own pivot, and
 * shows or hides it by toggling its game object.
 */
using UnityEngine;
using UnityEngine.UI;
using CatQuest.Data;

public class ButtonHintGamepad : MonoBehaviour
{
  public Image image;

  public void SetData(Sprite glyph) {
    image.enabled = true;
    image.sprite = glyph;
    image.SetNativeSize();
    image.rectTransform.pivot = image.sprite.pivot / image.sprite.rect.size;
  }
  
  public void Show()
  {
    gameObject.SetActive(true);
  }
  public void Hide()
  {
    gameObject.SetActive(false);
  }
}
