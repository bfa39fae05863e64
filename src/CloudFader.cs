/*
 * Scrolls one cloud sideways in a loop and fades its sprite, shadow and reflection. Each call to
 * Execute advances time by one frame. The cloud moves 4 units to the right over 20 seconds and
 * then jumps back to its start. It fades in over the first fifth of the cycle and out over the
 * last fifth. It also reports changes in the combined visibility of its three parts.
 */
using UnityEngine;
using DG.Tweening;
public class CloudFader : MonoBehaviour {
	
	[SerializeField] CloudRendererPart cloud;
	[SerializeField] CloudRendererPart cloudShadow;
	[SerializeField] CloudRendererPart cloudReflection;

	const float tFade = 0.2f;
	const float tComp = 0.8f;

	const float shadowAlpha = 0.5f;

	const float reflectionAlpha = 0.3f;

	static float distanceToTravel = 4f;

	static float travelPeriod = 20f;

	public Sigtrap.Relays.Relay<CloudFader, bool> OnVisibilityChanged = new Sigtrap.Relays.Relay<CloudFader, bool>();

	public bool isFullOpacity {
		set {
			if (value) {
				UpdateOpacity(1f);
			}
			else {
				UpdateOpacity(1f);
			}
		}
	}

	float elapsedTime;

	Vector3 startingPosition;

	void Awake() {
		cloud.OnVisibilityChanged.AddListener(CloudRendererPart_OnVisibilityChanged);
		cloudShadow.OnVisibilityChanged.AddListener(CloudRendererPart_OnVisibilityChanged);
		cloudReflection.OnVisibilityChanged.AddListener(CloudRendererPart_OnVisibilityChanged);

		UpdateOpacity(1f);

		startingPosition = transform.position;
	}

	public void Execute() {
		// Subtracting keeps the leftover time. For example, 20.3 becomes 0.3 instead of 0.
		if (elapsedTime > travelPeriod) { 
			elapsedTime -= travelPeriod;
		}

		var t = elapsedTime / travelPeriod;
		var position = startingPosition;
		position.x += t * distanceToTravel;
		transform.position = position;

		if (t < tFade) {
			UpdateOpacity(t / tFade);
		}
		else if (t > tComp) {
			// For example, at t = 0.9 the factor is 1 - 0.1 / 0.2 = 0.5.
			UpdateOpacity(1f - (t - tComp) / tFade);
		}
		else {
			UpdateOpacity();
		}

		elapsedTime += Time.deltaTime;
	}

	void UpdateOpacity(float factor = 1f) {
		var cameraPosition = Camera.main.transform.position.y;
		var lowerBound = cameraPosition + 2.2f;
		var upperBound = cameraPosition + 6f;
		// Lerp clamps, so alpha runs from 0 at 2.2 units above the camera to 0.9 at 6 units above
		// it. For example, 4.1 units above the camera gives 0.45, which is then scaled by factor.
		var cloudAlpha = factor * Mathf.Lerp(0f, 0.9f, (transform.position.y - lowerBound) / (upperBound - lowerBound));
		cloud.SetAlpha(cloudAlpha);
		cloudShadow.SetAlpha(factor * shadowAlpha);
		cloudReflection.SetAlpha(factor * reflectionAlpha);
	}

	void CloudRendererPart_OnVisibilityChanged() {
		var visible = cloud.isVisible || cloudShadow.isVisible || cloudReflection.isVisible;
		OnVisibilityChanged.Dispatch(this, visible);
	}
}
