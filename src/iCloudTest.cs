/*
 * Provides an in-game test console for cloud storage, local files and compression. Text typed into
 * the debug console is split into a command word and arguments. The word is looked up in
 * `commandList`, and its index selects a handler from the `commandHandlers` array. Handlers call
 * the cloud key-value store, the cloud file system, the local file system, GZip helpers or social
 * authentication, and log their results to the console. Start initialises and synchronises cloud
 * services. Key-value store events are subscribed in OnEnable and removed in OnDisable, and their
 * handlers log outcomes and settle conflicts on one key.
 */
using System.Collections.Generic;
using System.IO;
using Gardaro;
using Gardaro.NativePlugins;
using Gardaro.Framework.FileSystem;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class iCloudTest : MonoBehaviour
{
	#region Data

	// Keys and values for tests.

	private static string kTestKey = "TestKey";
	private static string kTestValue = "TestValue";
	/// <summary>
	/// External changes to this key are resolved in `OnKeyValueStoreChanged` by keeping the larger
	/// of the cloud value and the value below.
	/// </summary>
	private static string kTestKeyForConflict = "TestKey_Conflict";
	private static long kTestValueForConflict = 1;
	/// <summary>
	/// External changes to this key are only logged, read back as a double.
	/// </summary>
	private static string kTestKeyForChange = "TestKey_Change";
	private static double kTestValueForChange = 36f;

	[SerializeField]
	private int testSetToRun = 0;

	#endregion

	[SerializeField]
	private GUIDebugConsole console;

	private delegate void CommandHandler(string args);
  
	/// <summary>
	/// Order matters: each command's position here is the index of its handler in
	/// `commandHandlers`, so both must be edited together. Entries are lowercase because typed
	/// commands are lowercased before the index lookup.
	/// </summary>
	private List<string> commandList = new List<string>{
		"help",
		"set","get","remove","sync",
    "test","ping","dump","removeall",
		"fetch","save","delete",
    "login","compress",
    "cloud","kvs"
	};
  
	private CommandHandler[] commandHandlers;

	/// <summary>
	/// `fs` reads and writes local files for save, compress and cloud round-trip tests. `icfs`
	/// holds files in cloud storage. Both use `CQ2Serializer`.
	/// </summary>
	private IFileSystem fs = new StandaloneFileSystem(new CQ2Serializer());
  private iCloudFileSystem icfs = new iCloudFileSystem(new CQ2Serializer());
  
  private void Awake()
  {
    console.ClearOutput();
    console.Log("iCloudTest initialized");
    console.OnInputFieldSubmit.AddListener(OnInputFieldSubmit);
    
    // Built in the same order as `commandList`; a mismatch would dispatch a command to the wrong
    // handler.
    commandHandlers = new []
    {
      new CommandHandler(RunCommand_Help),
      new CommandHandler(RunCommand_Set),
      new CommandHandler(RunCommand_Get),
      new CommandHandler(RunCommand_Remove),
      new CommandHandler(RunCommand_Sync),
      new CommandHandler(RunCommand_Test),
      new CommandHandler(RunCommand_Ping),
      new CommandHandler(RunCommand_Dump),
      new CommandHandler(RunCommand_RemoveAll),
      new CommandHandler(RunCommand_Fetch),
      new CommandHandler(RunCommand_Save),
      new CommandHandler(RunCommand_Delete),
      new CommandHandler(RunCommand_Login),
      new CommandHandler(RunCommand_Compression),
      new CommandHandler(RunCommand_Cloud),
      new CommandHandler(RunCommand_KVS),
    };
  }

	private void Start()
	{
		// Initialise is called before Synchronise, and their outcomes arrive through the events
		// registered in OnEnable.
		NativePluginsRegistry.CloudServices.Initialise();
    NativePluginsRegistry.CloudServices.Synchronise();
	}

	private void OnEnable()
	{
    console.Log("iCloudTest enabled, registering listeners...");
		// Register for callback events.
		CloudServices.KeyValueStoreDidInitialiseEvent += OnKeyValueStoreInitialised;
		CloudServices.KeyValueStoreDidSynchroniseEvent += OnKeyValueStoreDidSynchronise;
		CloudServices.KeyValueStoreDidChangeExternallyEvent += OnKeyValueStoreChanged;
	}

	private void OnDisable()
	{
    console.Log("iCloudTest disabled, unregistering listeners...");
		// Unregister callback events.
		CloudServices.KeyValueStoreDidInitialiseEvent -= OnKeyValueStoreInitialised;
		CloudServices.KeyValueStoreDidSynchroniseEvent -= OnKeyValueStoreDidSynchronise;
		CloudServices.KeyValueStoreDidChangeExternallyEvent -= OnKeyValueStoreChanged;
	}

  #region Unity GUI Events

  private void OnInputFieldSubmit(string obj)
  {
    ProcessCommandLine(obj);
  }

	#endregion
  #region Private Methods

  /// <summary>
  /// Ignores `args`. The three Get calls bracket Set and Remove, so the log shows the test key's
  /// value before setting, after setting and after removal.
  /// </summary>
  private void RunCommand_Test(string args)
  {
    RunInitializeTest();

    // Sync.
    RunSynchronizeTest();

    // Get.
    RunGetTest();

    // Set.
    RunSetTest();

    // Get.
    RunGetTest();

    // Remove.
    RunRemoveTest();

    // Get.
    RunGetTest();
  }

  private void RunCommand_Ping(string args)
  {
    console.LogFormat("Network IsConnected={0}", NativePluginsRegistry.NetworkConnectivity.IsConnected);
  }

  private void RunInitializeTest()
	{
    console.Log("Initialize");
		NativePluginsRegistry.CloudServices.Initialise();
	}

	private void RunSynchronizeTest()
	{
		console.Log("Synchronise");
		NativePluginsRegistry.CloudServices.Synchronise();
	}

	private void RunGetTest()
	{
		string storedValue = NativePluginsRegistry.CloudServices.GetString(kTestKey);
    console.LogFormat("Get key: {0}, returned value: {1}", kTestKey, storedValue);
	}

	private void RunSetTest()
	{
    console.LogFormat("Set key: {0}, value: {1}", kTestKey, kTestValue);
    NativePluginsRegistry.CloudServices.SetString(kTestKey, kTestValue);
  }

	private void RunRemoveTest()
	{
    console.LogFormat("Remove key: {0}", kTestKey);
    NativePluginsRegistry.CloudServices.RemoveKey(kTestKey);
	}
	
	#endregion
	
	#region Event Handling Methods
  
	private void OnKeyValueStoreInitialised(bool success)
	{
		if (success)
		{
      console.Log("CloudServices initialized.");
		}
		else
		{
      console.Log("CloudServices initialize failed.");
		}
	}

	private void OnKeyValueStoreDidSynchronise(bool success)
	{
		if (success)
		{
      console.Log("Successfully synchronised in-memory keys and values.");
		}
		else
		{
      console.Log("Failed to synchronise in-memory keys and values.");
		}
	}

	/// <summary>
	/// `_changedKeys` may be null, in which case only the reason is logged. Unrelated keys are
	/// ignored.
	/// </summary>
	private void OnKeyValueStoreChanged(eCloudDataStoreValueChangeReason _reason, string[] _changedKeys)
	{
    console.Log("Cloud key-value store has been changed.");  
		
		console.Log(string.Format("Reason: {0}.", _reason));
    if (_changedKeys != null)
    {
      console.Log(string.Format("Total keys changed: {0}.", _changedKeys.Length));
      console.Log(string.Format("Pick a value from old and new and set the value to cloud for resolving conflict."));
      foreach (string changedKey in _changedKeys)
      {
        if (changedKey.Equals(kTestKeyForConflict))
        {
          long newValue = NativePluginsRegistry.CloudServices.GetLong(changedKey);
          console.Log(string.Format("New value for key: {0} is {1}. Old value is {2}", changedKey, newValue, kTestValueForConflict));
          // Conflict rule, keep the larger value: a cloud value of 5 stays 5, while a cloud value
          // of 0 is overwritten with 1.
          long pickedValue = newValue > kTestValueForConflict ? newValue : kTestValueForConflict;
          NativePluginsRegistry.CloudServices.SetLong(changedKey, pickedValue);
          console.Log(string.Format("Picking bigger value {0} and setting to cloud.", pickedValue));
        }
        else if (changedKey.Equals(kTestKeyForChange))
        {
          console.Log(string.Format("New value for key: {0} is {1}", changedKey, NativePluginsRegistry.CloudServices.GetDouble(changedKey)));
        }
      }
    }
	}

  #endregion

  private void ProcessCommandLine(string input)
  {
    // Splits at the first space. For "set score 10", index is 3, so the command is "set" and args
    // is the remaining 8 characters, "score 10". Input with no space has empty args. Input
    // starting with a space has index 0, so the whole line is treated as the command.
    int index = input.IndexOf(' ');
    string command = index > 0 ? input.Substring(0, index) : input;
    command = command.ToLower();
    if (IsValidCommand(command))
    {
      console.Log(input);
      string args = index > 0 ? input.Substring(index + 1, (input.Length - 1) - index) : string.Empty;
      // Only the command is lowercased, so keys and values in `args` keep their case.
      commandHandlers[commandList.IndexOf(command)](args);
    }
    else
    {
      console.Log("Invalid input.");
      DisplayCommandList();
    }
  }

  private void RunCommand_Help(string args)
  {
    DisplayCommandList();
  }

  private void RunCommand_Set(string args)
  {
    // Only the first space separates key from value, so the value may contain spaces: "score 10
    // pts" gives key "score" and value "10 pts".
    int index = args.IndexOf(' ');
    if (index < 0)
    {
      console.Log("Usage: set key value");
      return;
    }
    string key = args.Substring(0, index);
    string value = args.Substring(index + 1, (args.Length - 1) - index);
    NativePluginsRegistry.CloudServices.SetString(key, value);
    console.LogFormat("SetString Key {0}, Value {1}", key, value);
  }

  private void RunCommand_Get(string args)
  {
    // The whole argument string, spaces included, is used as the key.
    string value = NativePluginsRegistry.CloudServices.GetString(args);
    console.LogFormat("GetString Key {0}, Returned Value {1}", args, value);
  }

  private void RunCommand_Remove(string args)
  {
    NativePluginsRegistry.CloudServices.RemoveKey(args);
    console.LogFormat("RemoveKey Key {0}", args);
  }
  
  private void RunCommand_Sync(string args)
  {
    NativePluginsRegistry.CloudServices.Synchronise();
    console.Log("Synchronise");
  }
  
  private void RunCommand_Dump(string args)
  {
    NativePluginsRegistry.CloudServices.Dump();
  }
  
  private void RunCommand_RemoveAll(string args)
  {
    NativePluginsRegistry.CloudServices.RemoveAllKeys();
  }
  
  /// <summary>
  /// Reverses `RunCommand_Save`: the cloud file at the `args` path is read as a `CloudSavedGame`,
  /// its Base64 `data` is decoded to bytes, and those bytes are deserialized as a `SavedGame`.
  /// </summary>
  private void RunCommand_Fetch(string args)
  {
    var cloudSavedGame = icfs.Deserialize<CloudSavedGame>(args);
    console.Log("Fetch deserializing game data...");
    byte[] data = System.Convert.FromBase64String(cloudSavedGame.data);
    var savedGame = SerializationUtils.Deserialize<SavedGame>(data);
        
    console.LogFormat("GameData\nlevel={0}\nexp={1}\ngold={2}", savedGame.level, savedGame.exp, savedGame.gold);
  }
  
  /// <summary>
  /// Uploads a local file: its bytes are Base64-encoded into a `CloudSavedGame` named after the
  /// path, then written to cloud storage under that same path. Nothing is sent if the local file is
  /// missing.
  /// </summary>
  private void RunCommand_Save(string args)
  {
    if (fs.Exists(args))
    {
      string data = System.Convert.ToBase64String(fs.Read(args));
            
      CloudSavedGame saveObject = new CloudSavedGame {
        name = args,
        data = data
      };
      icfs.Serialize(args, saveObject);
            
      var savedGame = saveObject.GetSavedGame();
      console.LogFormat("Save to cloud\nname={0}\ndeviceName={1}\nmodificationDate={2}\ndata={3}",
        saveObject.name, savedGame.metadata.deviceName, savedGame.metadata.modificationDate, saveObject.data);
    }
    else
    {
      console.LogFormat("File does not exist path={0}", args);
    }
  }

  private void RunCommand_Delete(string args)
  {
    icfs.Delete(args);
    console.LogFormat("Deleted {0}", args);
    // Dumps the key-value store afterwards so the state after deletion is visible.
    RunCommand_Dump(args);
  }
  
  private void RunCommand_Login(string args)
  {
    // Authentication completes asynchronously, so the result is logged from the callback rather
    // than when this method returns.
    Social.localUser.Authenticate(success =>
    {
      if (success)
      {
        console.LogFormat("User authenticated id={0} name={1}",
          SingletonMonoBehaviour<GameServiceManager>.Instance.GetTeamPlayerID(),
          Social.localUser.userName
        );
      }
      else
      {
        console.Log("Authentication failed.");
      }
    });
  }
  
  private void RunCommand_Compression(string args)
  {
    TestCompression(args);
  }
  
  private bool IsValidCommand(string command)
  {
    // Case-insensitive comparison, although `ProcessCommandLine` has already lowercased the
    // command.
    return commandList.Exists(str => string.Compare(str, command, true) == 0);
  }
  
  private void DisplayCommandList()
  {
    console.Log("Available commands:");
    foreach(string availableCommand in commandList)
    {
      console.Log(availableCommand);
    }
  }

  /// <summary>
  /// `[Button]` exposes this in the inspector. Writes a compressed copy alongside the original as
  /// `path.gz`.
  /// </summary>
  [Button]
  private void Compress(string path)
  {
    var data = fs.Read(path);
    var compressed = SerializationUtils.GZipCompress(data);
    fs.Write(path + ".gz", compressed);
  }
  
  [Button]
  private void Decompress(string path)
  {
    // Expects the `.gz` file written by `Compress`, and writes the result to `path.decompressed`.
    var data = fs.Read(path + ".gz");
    var decompressed = SerializationUtils.GZipDecompress(data);
    fs.Write(path + ".decompressed", decompressed);
  }

  [Button]
  private void CompareHash(string path)
  {
    var first = fs.Read(path);
    var second = fs.Read(path + ".decompressed");
    // Logs to the Unity log rather than the console. A match means the GZip round trip restored
    // the original bytes.
    Debug.LogFormat("file hashes match {0}", SerializationUtils.MD5(first).Equals(SerializationUtils.MD5(second)));
  }
  
  [Button]
  private void TestCompression(string path)
  {
    // Order is required: each step reads the file the previous one wrote. The decompressed copy is
    // then parsed as a `SavedGame` to show that the data is still readable.
    Compress(path);
    Decompress(path);
    CompareHash(path);
    
    var data = fs.Read(path + ".decompressed");
    var gameData = SerializationUtils.Deserialize<SavedGame>(data);
    console.LogFormat("GameData\nlevel={0}\nexp={1}\ngold={2}", gameData.level, gameData.exp, gameData.gold);
  }

  /// <summary>
  /// Runs in memory and does not touch cloud storage. It builds the same `CloudSavedGame` that Save
  /// would upload, serializes it, and passes the bytes through GZip compress and decompress. It
  /// then deserializes the result and decodes its Base64 payload, checking each stage.
  /// </summary>
  [Button]
  private void RunCommand_Cloud(string path)
  {
    var data = fs.Read(path);
    CloudSavedGame saveGame = new CloudSavedGame{
      name = path,
      data = System.Convert.ToBase64String(data)
    };
    
    CQ2Serializer serializer = new CQ2Serializer();
    using (MemoryStream dataStream = new MemoryStream())
    {
        serializer.Serialize(dataStream, saveGame);
        data = dataStream.ToArray();
    }
    data = SerializationUtils.GZipCompress(data);
    data = SerializationUtils.GZipDecompress(data);
    using (MemoryStream dataStream = new MemoryStream(data))
    {
      saveGame = serializer.Deserialize<CloudSavedGame>(dataStream);
    }
    
    var savedGame = saveGame.GetSavedGame();
    console.LogFormat("CloudSavedGame\ndeviceName={0}\nmodificationDate={1}\ndata={2}", savedGame.metadata.deviceName, savedGame.metadata.modificationDate, saveGame.data);
    
    console.Log("Fetch deserializing game data...");
    data = System.Convert.FromBase64String(saveGame.data);
    var gameData = SerializationUtils.Deserialize<SavedGame>(data);
    console.LogFormat("SavedGame\nlevel={0}\nexp={1}\ngold={2}", gameData.level, gameData.exp, gameData.gold);
  }
  
  [Button]
  private void RunCommand_KVS(string args)
  {
  }
}
