/*
 * Runs only the clouds that are currently visible, one Execute per frame each, and stops doing so
 * in minimap mode. The clouds are gathered once in Awake, which finds only active CloudFader
 * objects, and each cloud's visibility relay adds it to or removes it from the active set.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudFaderManager : MonoBehaviour {
	CloudFader[] cloudFaders;

	HashSet<CloudFader> activeCloudFaders = new HashSet<CloudFader>();

	bool willUpdateCloudFaders = true;

	// Use this for initialization
	void Awake () {
		cloudFaders = FindObjectsOfType<CloudFader>();

		foreach (var cloudFader in cloudFaders) {
			cloudFader.OnVisibilityChanged.AddListener(Cloud_OnVisibilityChanged);
		}
	}

	public void EnableMinimapMode() {
		willUpdateCloudFaders = false;

		foreach (var cloudFader in cloudFaders) {
			cloudFader.isFullOpacity = true;
		}
	}

	public void DisableMinimapMode() {
		willUpdateCloudFaders = true;

		foreach (var cloudFader in cloudFaders) {
			cloudFader.isFullOpacity = false;
		}
	}

	void OnDisable() {
		// The set changes only when visibility changes, so after a re-enable a cloud runs again
		// only once its visibility changes.
		activeCloudFaders.Clear();
	}

	// Update is called once per frame
	void Update () {
		if (willUpdateCloudFaders) {
			foreach (var cloud in activeCloudFaders) {
				cloud.Execute();
			}
		}
	}

	void Cloud_OnVisibilityChanged(CloudFader cloud, bool visible) {
		if (visible) {
			activeCloudFaders.Add(cloud);
		}
		else {
			activeCloudFaders.Remove(cloud);
		}
	}
}
