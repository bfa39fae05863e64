/*
 * Callback that receives a GUI entity, a player id and a UIInputActions value.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IUIInputListener {
    void OnUIInput(GUIEntity entity, int playerID, UIInputActions action);
}
