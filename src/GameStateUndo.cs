/*
 * Keeps one static, shared log of game-state changes that can be replayed or undone as a group.
 * Record appends a change and ApplyAll applies the changes in recorded order. RevertAll undoes
 * them newest first, so later changes unwind before the ones they build on. ResetGameStateSystem
 * reverts the log and then clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CatQuest.Data;
using CQ2;

public static class GameStateUndo
{
    public static void Record(GameStateChange change)
    {
        Changes.Add(change);

        Debug.LogFormat("GameStateUndo::Record\n{0}", change.ToString());
    }

    public static void ApplyAll()
    {
        var log = "GameStateUndo::ApplyAll\n";
        for (int i = 0; i < Changes.Count; i++)
        {
            Changes[i].Apply();
            log += string.Format("{0} {1}\n", i, Changes[i].ToString());
        }

        Debug.Log(log);
    }

    public static void RevertAll()
    {
        var log = "GameStateUndo::RevertAll\n";
        for (int i = Changes.Count - 1; i >= 0; i--)
        {
            Changes[i].Revert();
            log += string.Format("{0} {1}\n", i, Changes[i].ToString());
        }

        Debug.Log(log);
    }

    public static void Clear()
    {
        Changes.Clear();
        Debug.Log("GameStateUndo::Clear");
    }

    public static List<GameStateChange> Changes = new List<GameStateChange>();
}
