/*
 * Keeps three save slots in step between the local file system and a cloud file system keyed per
 * player. FetchSavedGames reads each slot's cloud copy, fills empty local slots from the cloud,
 * and queues the slots whose local and cloud modification dates differ. CheckForConflicts then
 * drains that queue one slot at a time through the reconciliation prompt, writes the chosen save
 * to both sides, and calls its done callback once the queue is empty. FetchSavedGames must run
 * first, since it fills the cloudSavedGames and pendingConflicts that reconciliation reads.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Gardaro.Framework.FileSystem;
using Gardaro.Localization;
using Gardaro.NativePlugins;
using Rewired;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class CloudServiceManager : SingletonMonoBehaviour<CloudServiceManager>
{
    [SerializeField]
    ReconciliationPrompt reconciliationPanel;
    /// <summary>
    /// Bounds every slot loop, so saveGamePaths, cloudSavedGames and the shared local list must
    /// each hold at least this many entries or indexing throws.
    /// </summary>
    const int NumberOfSaveSlots = 3;
    List<string> saveGamePaths = new List<string>(NumberOfSaveSlots)
    {
        Constants.Paths.SavedGame1,
        Constants.Paths.SavedGame2,
        Constants.Paths.SavedGame3
    };

    /// <summary>
    /// Reads through to SavedGameHelper's shared list, so slot writes made by SaveGameLocal show up
    /// here and for any other reader of that list.
    /// </summary>
    List<SavedGame> localSavedGames
    {
        get { return SavedGameHelper.localSavedGames; }
    }

    /// <summary>
    /// Pre-filled with three nulls because the List indexer can only replace existing entries;
    /// FetchSavedGames assigns by slot index and cannot grow the list.
    /// </summary>
    List<SavedGame> cloudSavedGames = new List<SavedGame>()
    {
        null, null, null,
    };

    /// <summary>
    /// fs is the local file system taken from the framework context; icfs, built in Initialize,
    /// holds the cloud copies under keys from CreateKVSKey.
    /// </summary>
    IFileSystem fs;
    IFileSystem icfs;

    /// <summary>
    /// Slot indices whose local and cloud saves differ, in slot order; StartReconciliation takes
    /// them from the front one at a time.
    /// </summary>
    List<int> pendingConflicts = new List<int>();
    /// <summary>
    /// Kept across the asynchronous show and hide of the prompt, so the last reconciliation can
    /// still report completion to whoever called CheckForConflicts.
    /// </summary>
    Action checkForConflictsDoneCallback;

    protected override void Initialize()
    {
        Debug.Log("[CloudServiceManager] Initialize");
        fs = Contexts.sharedInstance.framework.fileSystemService.value;
        icfs = new iCloudFileSystem(new CQ2Serializer());
        icfs.Initialize(string.Empty);
    }

    /// <summary>
    /// Subscribes to the cloud key-value store events; OnDisable removes the same handlers, so a
    /// disabled manager gets no callbacks.
    /// </summary>
    private void OnEnable()
    {
        CloudServices.KeyValueStoreDidInitialiseEvent += this.OnKeyValueStoreInitialised;
        CloudServices.KeyValueStoreDidSynchroniseEvent += this.OnKeyValueStoreDidSynchronise;
        CloudServices.KeyValueStoreDidChangeExternallyEvent += this.OnKeyValueStoreChanged;
    }

    private void OnDisable()
    {
        CloudServices.KeyValueStoreDidInitialiseEvent -= this.OnKeyValueStoreInitialised;
        CloudServices.KeyValueStoreDidSynchroniseEvent -= this.OnKeyValueStoreDidSynchronise;
        CloudServices.KeyValueStoreDidChangeExternallyEvent -= this.OnKeyValueStoreChanged;
    }

    private void OnKeyValueStoreInitialised(bool success)
    {
        if (success) {
            Debug.Log("[CloudServiceManager] initialized successfully.");

        } else {
            Debug.Log("[CloudServiceManager] initialize failed.");
        }
    }

    private void OnKeyValueStoreDidSynchronise(bool success)
    {
        if (success) {
            Debug.Log("[CloudServiceManager] successfully synchronised in-memory keys and values.");

        } else {
            Debug.Log("[CloudServiceManager] failed to synchronise in-memory keys and values.");
        }
 
    }

    /// <summary>
    /// Only logs; changed keys are not reloaded here, so new cloud data is read only on the next
    /// FetchSavedGames.
    /// </summary>
    private void OnKeyValueStoreChanged(eCloudDataStoreValueChangeReason _reason, string[] _changedKeys)
    {
        Debug.Log("[CloudServiceManager] Cloud key-value store has been changed.");
        Debug.Log($"[CloudServiceManager] Reason: {_reason}.");
    }

    /// <summary>
    /// Per slot: cloud present and local missing copies the cloud save to local and back to the
    /// cloud; both present with different dates queues the index; cloud missing leaves local
    /// untouched. Example: slot 1 exists on both sides with different modification dates, so
    /// pendingConflicts becomes [1].
    /// </summary>
    public void FetchSavedGames()
    {
        // Clears results of an earlier fetch so stale cloud copies and conflict indices don't
        // carry into this pass.
        ResetList(cloudSavedGames);
        pendingConflicts.Clear();

        for (var i = 0; i < NumberOfSaveSlots; i++)
        {
            var path = saveGamePaths[i];
            var cloudSavedGame = FetchCloudSavedGame(path);
            cloudSavedGames[i] = cloudSavedGame;

            var localSavedGame = localSavedGames[i];

            if (cloudSavedGame != null && localSavedGame == null)
            {
                Debug.LogFormat("[CloudServiceManager] file name={0} did not exist, write the file from cloud to local", path);
                SaveGameLocal(cloudSavedGame);

                // Writes the save back to the cloud as well, under the key CreateKVSKey builds
                // now.
                SaveGame(cloudSavedGame);
            }

            // localSavedGame is still the value read before the copy above, so a slot just filled
            // from the cloud is never queued; equal modification dates count as in sync.
            if (cloudSavedGame != null && localSavedGame != null && HasConflict(local: localSavedGame, cloud: cloudSavedGame))
            {
                Debug.LogFormat("[CloudServiceManager] file name={0} has conflict, adding to pending conflicts", path);
                pendingConflicts.Add(i);
            }
        }
    }

    /// <summary>
    /// name is the slot path; it is looked up under the per-player key, and the method returns null
    /// when that key is absent.
    /// </summary>
    SavedGame FetchCloudSavedGame(string name)
    {
        var path = CreateKVSKey(name);
        Debug.LogFormat("[CloudServiceManager] FetchSavedGame path={0}", path);

        if (icfs.Exists(path))
        {
            return icfs.Deserialize<CloudSavedGame>(path).GetSavedGame();
        }

        return null;
    }

    SavedGame FetchLocalSavedGame(string path)
    {
        if (fs.Exists(path))
        {
            return fs.Deserialize<SavedGame>(path);
        }

        return null;
    }

    /// <summary>
    /// The serialized bytes go into a string field as Base64, and name keeps the unprefixed slot
    /// path while the storage key carries the player prefix.
    /// </summary>
    public void SaveGame(SavedGame savedGame)
    {
        var path = CreateKVSKey(savedGame.path);
        Debug.LogFormat("[CloudServiceManager] SaveGame path={0}", path);

        var cloudSavedGame = new CloudSavedGame
        {
            name = savedGame.path,
            data = Convert.ToBase64String(SerializationUtils.Serialize(savedGame))
        };
        icfs.Serialize(path, cloudSavedGame);
    }

    /// <summary>
    /// savedGame.path must appear in SavedGameHelper.savedGamePaths; otherwise IndexOf returns -1
    /// and the list indexer throws ArgumentOutOfRangeException after the file is already written.
    /// </summary>
    void SaveGameLocal(SavedGame savedGame)
    {
        fs.Serialize(savedGame.path, savedGame);

        var index = Array.IndexOf(SavedGameHelper.savedGamePaths, savedGame.path);
        SavedGameHelper.localSavedGames[index] = savedGame;
    }

    /// <summary>
    /// Removes only the cloud copy; local files and the cached lists are left as they are.
    /// </summary>
    public void DeleteSavedGame(string name)
    {
        var path = CreateKVSKey(name);

        Debug.LogFormat("[CloudServiceManager] DeleteSavedGame path={0}", path);
        icfs.Delete(path);
    }

    /// <summary>
    /// The result has the form prefix/filename, so a slot saved while signed in and the same slot
    /// saved while signed out live under different cloud keys.
    /// </summary>
    public string CreateKVSKey(string filename)
    {
        // Signed-in players get their own key prefix; everyone else shares the prefix from the
        // "unknown" text in English, so it stays the same when the game's language changes.
        if (Social.localUser.authenticated)
        {
            return string.Format("{0}/{1}",
                SingletonMonoBehaviour<GameServiceManager>.Instance.GetTeamPlayerID(),
                filename);
        }
        else
        {
            return string.Format("{0}/{1}",
                LocalizationHelper.GetTermTranslation("Script/UNKNOWN", Constants.Languages.English),
                filename);
        }
    }

    /// <summary>
    /// Re-entered from reconciliationPanel_OnHideComplete with the same callback after each choice;
    /// with nothing queued it completes at once.
    /// </summary>
    public void CheckForConflicts(Action done)
    {
        Debug.Log("CheckForConflicts");
        checkForConflictsDoneCallback = done;

        if (pendingConflicts.Count > 0)
        {
            StartReconciliation();
        }
        else
        {
            CheckForConflictsDone();
        }
    }

    /// <summary>
    /// The callback is invoked before it is cleared, so done must not be null or this throws
    /// NullReferenceException.
    /// </summary>
    void CheckForConflictsDone()
    {
        checkForConflictsDoneCallback();
        checkForConflictsDoneCallback = null;
    }

    /// <summary>
    /// The index is removed from the queue before the prompt shows, so each re-entry through
    /// CheckForConflicts advances to the next slot; the cursor shown here is hidden again once a
    /// save is chosen.
    /// </summary>
    void StartReconciliation()
    {
        Contexts.sharedInstance.input.ShowCursor();
        if (pendingConflicts.Count > 0)
        {
            var index = pendingConflicts[0];
            pendingConflicts.RemoveAt(0);
            var cloudSavedGame = cloudSavedGames[index];
            var localSavedGame = localSavedGames[index];
            reconciliationPanel.SetData(cloudSavedGame, localSavedGame);
            reconciliationPanel.Show(() => this.reconciliationPanel_OnShowComplete());
        }
    }

    /// <summary>
    /// The listener is added only after the show animation completes, and RemoveAll drops it after
    /// the first choice so listeners don't stack up across successive conflicts.
    /// </summary>
    void reconciliationPanel_OnShowComplete()
    {
        reconciliationPanel.OnSaveFileChosen.AddListener((chosenSavedGame) =>
        {
            SaveGameLocal(chosenSavedGame);
            // Writing the chosen save to both sides gives them equal modification dates, so the
            // next FetchSavedGames finds no conflict in this slot.
            SaveGame(chosenSavedGame);

            reconciliationPanel.OnSaveFileChosen.RemoveAll(true, true);

            Contexts.sharedInstance.input.HideCursor();
            reconciliationPanel.Hide(() => this.reconciliationPanel_OnHideComplete());
        }, false);
    }

    /// <summary>
    /// Loops back: either the next queued conflict is shown or the done callback fires.
    /// </summary>
    void reconciliationPanel_OnHideComplete()
    {
        CheckForConflicts(checkForConflictsDoneCallback);
    }

    /// <summary>
    /// Only the modification date is compared; saves with differing contents but the same date
    /// count as no conflict.
    /// </summary>
    bool HasConflict(SavedGame local, SavedGame cloud)
    {
        var isSame = local.metadata.modificationDate.Equals(cloud.metadata.modificationDate);
        return !isSame;
    }

    /// <summary>
    /// Nulls the first NumberOfSaveSlots entries in place; the list must already hold that many.
    /// </summary>
    void ResetList(List<SavedGame> list)
    {
        for (var i = 0; i < NumberOfSaveSlots; i++)
            list[i] = null;
    }
}
