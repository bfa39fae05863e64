/*
 * Writes object graphs to a stream and reads them back with one shared BinaryFormatter, whose
 * surrogate selector handles Vector3 and several game data types. The constructor builds the
 * selector once, and Serialize and Deserialize both reuse it.
 */
using Gardaro.Framework.FileSystem;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using CatQuest.Data;
using System.Runtime.Serialization;


public class CQ2Serializer: ISerializer {
    private BinaryFormatter binaryFormatter;

    public CQ2Serializer(){
        // The surrogates are registered under the All context state, so lookups match whatever
        // context the formatter passes.
        var context = new StreamingContext(StreamingContextStates.All);
        var surrogateSelector = new SurrogateSelector();
        surrogateSelector.AddSurrogate(typeof(Vector3), context, new Vector3SerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(TriggerID), context, new TriggerIDSerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(EquipmentItemData), context, new EquipmentItemDataSerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(QuestID), context, new QuestIDSerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(SpellData), context, new SpellDataEntrySerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(KeyID), context, new KeyIDSerializationSurrogate());
        surrogateSelector.AddSurrogate(typeof(PortalID), context, new PortalIDSerializationSurrogate());

        this.binaryFormatter = new BinaryFormatter {
            SurrogateSelector = surrogateSelector
        };
    }

    public void Serialize(Stream stream, object obj) {
        binaryFormatter.Serialize(stream, obj);
    }

    public T Deserialize<T>(Stream stream) {
        // The cast throws InvalidCastException when the stream holds a graph whose root is not a
        // T.
        return (T)binaryFormatter.Deserialize(stream);
    }
}
