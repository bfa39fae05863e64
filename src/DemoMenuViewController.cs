/*
 * Wraps the one-player and two-player title menu items. Activate selects the one-player item in
 * the current EventSystem and forwards each item's submit to a public relay. Deactivate removes
 * those forwards, so the relays stay silent while the menu is inactive.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Sigtrap.Relays;

/// <summary>
/// デモタイトルのメニュービュー
/// </summary>
public class DemoMenuViewController : MonoBehaviour
{
    [SerializeField] TitleSceneMenuItemView onePlayer;
    [SerializeField] TitleSceneMenuItemView twoPlayer;

    /// <summary>
    /// Dispatched when the one-player item is submitted between Activate and Deactivate.
    /// </summary>
    public Relay OnOnePlayer = new Relay();
    public Relay OnTwoPlayer = new Relay();

    public void Activate()
    {
        EventSystem.current.SetSelectedGameObject(onePlayer.gameObject);
        onePlayer.OnMenuItemSubmit.AddListener(onOnePlayer_OnMenuItemSubmit);
        twoPlayer.OnMenuItemSubmit.AddListener(twoPlayer_OnMenuItemSubmit);
    }

    public void Deactivate()
    {
        onePlayer.OnMenuItemSubmit.RemoveListener(onOnePlayer_OnMenuItemSubmit);
        twoPlayer.OnMenuItemSubmit.RemoveListener(twoPlayer_OnMenuItemSubmit);
    }


    void onOnePlayer_OnMenuItemSubmit()
    {
        OnOnePlayer.Dispatch();
    }

    void twoPlayer_OnMenuItemSubmit()
    {
        OnTwoPlayer.Dispatch();
    }
}
