/*
 * A singleton that switches between one- and two-player mode. ShowApplet picks a type from the
 * game state when none is given, drops calls while isBlocked is set, opens the Options inventory
 * tab once game systems are running, and stores a callback that defaults to SetPlayerMode. A
 * coroutine then records the type one frame later and clears isBlocked a frame after that.
 * SetPlayerMode toggles Rewired player 1 and the game mode together. SetLoading and UnsetLoading
 * drive a loading flag that is cleared 5 seconds after the unset call.
 */
using System.Collections;
using System.Collections.Generic;
using Rewired;
using UnityEngine;

public class ControllerSupportApplet : SingletonMonoBehaviour<ControllerSupportApplet>
{
    public delegate void ControllerSupportCallback(int playerCount);
    public enum ControllerSupportType
    {
        NONE,
        SINGLE_PLAYER,
        TWO_PLAYERS,
        ANY_PLAYERS
    }

    #region CONST_DEFINES
    private const string HandheldName = "Nintendo Switch Console™";
    /** ハンドヘルドでのコントローラー接続をトラックするフラグ */
    private const bool isHandheldTrack = false;
    /// <summary>
    /// Rewired player id whose isPlaying flag SetPlayerMode toggles.
    /// </summary>
    private const int SecondPlayerId = 1;
    #endregion CONST_DEFINES

    #region PUBLIC_MEMBERS
    public bool isAnyButtonPressed = false;
    #endregion PUBLIC_MEMBERS

    #region PRIVATE_MEMBERS
    ControllerSupportCallback callback;
    ControllerSupportType type;

    /// <summary>
    /// Set when ShowApplet proceeds and cleared about two frames later by
    /// UnblockControllerSupportApplet.
    /// </summary>
    bool isBlocked;
    bool isLoading;
    #endregion PRIVATE_MEMBERS

    #region PUBLIC_METHODS
    public void SetLoading()
    {
        isLoading = true;
    }

    public void UnsetLoading()
    {
        // 5秒は抜け防止
        StartCoroutine(SetUnloaded());
    }

    public void ShowApplet(ControllerSupportType showType = ControllerSupportType.NONE, ControllerSupportCallback callback = null)
    {
        var isTwoPlayers = Contexts.sharedInstance.gameState.IsTwoPlayerMode();
        // Example: with no type given and the game in two-player mode, showType becomes
        // TWO_PLAYERS; otherwise it becomes SINGLE_PLAYER.
        if (showType == ControllerSupportType.NONE)
        {
            showType = isTwoPlayers ? ControllerSupportType.TWO_PLAYERS : ControllerSupportType.SINGLE_PLAYER;
        }


        Debug.Log(string.Format("[GA][ControllerSupportApplet][DelayShowControllerSupportApplet] : type={0}, block={1}", showType, isBlocked));

        // A second call made before the unblock coroutine runs returns here and is ignored.
        if (isBlocked) return;
        isBlocked = true;

        if (Bootstrap.AreGameSystemsStarted())
        {
            Contexts.sharedInstance.gUI.gUIBase.value.ShowInventory(InventoryTabType.Options);
        }

        this.callback = callback == null
            ? new ControllerSupportCallback(SetPlayerMode)
            : callback;

        StartCoroutine(SetupControllerSupportApplet(showType));
    }

    public void CheckHandheldController(string controllerName, bool isConnected)
    {
    }

    #endregion PUBLIC_METHODS


    #region PRIVATE_METHODS
    private bool IsHandheldController(string controllername)
    {
        // string.Equals is ordinal and case-sensitive, so only an exact name match counts.
        bool result = HandheldName.Equals(controllername);

        Debug.Log(string.Format("[GA][ControllerSupportApplet][IsHandheldController] : name={0}, result={1}",
                                controllername, result));

        return result;
    }

    private void SetPlayerMode(int playerCount)
    {
        Debug.Log(string.Format("[GA][ControllerSupportApplet][SetPlayerMode] : playerCount={0}", playerCount));

        var player = ReInput.players.GetPlayer(SecondPlayerId);

        // Any count other than 2, including 0 or 3, falls through to single-player mode.
        if (playerCount == 2)
        {
            player.isPlaying = true;
            Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.TwoPlayer);
        }
        else
        {
            player.isPlaying = false;
            Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
        }

        if (Bootstrap.AreGameSystemsStarted())
        {
            // The options toggle mirrors isPlaying, which was just set, so the UI matches the
            // chosen mode.
            Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.UpdateGameModeToggleItem(player.isPlaying);
        }
    }

    private IEnumerator SetupControllerSupportApplet(ControllerSupportType type)
    {
        // Waits one frame before recording the type.
        yield return null;

        this.type = type;
        StartCoroutine(UnblockControllerSupportApplet());
        yield return null;
    }

    private IEnumerator UnblockControllerSupportApplet()
    {
        yield return null;

        isBlocked = false;
        yield return null;
    }

    private IEnumerator SetUnloaded()
    {
        // WaitForSeconds uses scaled time, so the flag stays set for longer while the game is
        // slowed or paused.
        yield return new WaitForSeconds(5.0f);

        isLoading = false;
        yield return null;
    }

    #endregion PRIVATE_METHODS
}
