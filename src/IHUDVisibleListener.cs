/*
 * Called by HUDVisibleEventSystem with the GUI entity and its new HUDVisible bool.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IHUDVisibleListener {
    void OnHUDVisible(GUIEntity entity, bool value);
}
