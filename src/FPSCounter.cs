/*
 * Shows a smoothed frame time and frame rate in the top-left corner.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
	float deltaTime = 0.0f;

	void Update()
	{
		// Each frame moves 10% toward the newest unscaled delta. Starting from 0 with steady 0.02
		// s frames, it gives 0.002, then 0.0038.
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
	}

	private void OnGUI()
	{
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();

		Rect rect = new Rect(0, 0, w, h * 6 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 6 / 100;
		style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
}
