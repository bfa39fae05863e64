/*
 * Component that holds a private action id and has an Update method that does nothing.
 */
using UnityEngine;

public class SimpleButton : MonoBehaviour
{
    #region Fields

    private int actionId;

    #endregion

    #region Unity Methods

	private void Update()
	{
	}

    #endregion
}
