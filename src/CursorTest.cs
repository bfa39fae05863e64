/*
 * F1 toggles the system cursor between shown and free and hidden and locked. With startDisabled
 * set, it begins hidden.
 */
using UnityEngine;

public class CursorTest : MonoBehaviour
{
	public bool startDisabled;

	private void Start()
	{
        if (startDisabled)
        {
			HideCursor();
        }
	}

	void Update()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
			// The current visibility decides which way to switch.
			if(Cursor.visible)
            {
				HideCursor();
			}
            else
            {
				ShowCursor();
			}
		}
    }

    void ShowCursor()
    {
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
	}

	void HideCursor()
	{
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
	}
}
