/*
 * Forwards the sprite's visible and invisible callbacks as one relay with no arguments. The
 * listener then reads isVisible itself.
 */
using UnityEngine;

public class CloudRendererPart : MonoBehaviour {
	[SerializeField] SpriteRenderer sr;

	public bool isVisible {
		get { return sr.isVisible; }
	}

	public Sigtrap.Relays.Relay OnVisibilityChanged = new Sigtrap.Relays.Relay();
	
	public void SetAlpha(float alpha) {
		sr.SetAlpha(alpha);
	}

	void OnBecameVisible() {
		OnVisibilityChanged.Dispatch();
	}

	void OnBecameInvisible() {
		OnVisibilityChanged.Dispatch();
	}

	void OnValidate() {
		sr = GetComponent<SpriteRenderer>();
	}
}
