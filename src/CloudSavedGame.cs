/*
 * Cloud-stored wrapper pairing a save's path with its Base64-encoded serialized bytes;
 * GetSavedGame decodes them back.
 */
using System;
using UnityEngine;

[Serializable]
public class CloudSavedGame
{
    public string name;
    public string data;

    public CloudSavedGame() { }

    public SavedGame GetSavedGame()
    {
        var bytes = Convert.FromBase64String(this.data);
        return SerializationUtils.Deserialize<SavedGame>(bytes);
    }
}
