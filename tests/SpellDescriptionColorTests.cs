/*
 * Checks the colour a spell gives its description: a friendly spell keeps its own stored colour,
 * and any other spell takes the colour that the inventory config holds for its element. When the
 * Resources lookup finds no config, an instance is created and registered under that name, so that
 * InventoryConfig.Instance has something to return.
 */
using CatQuest.Data;
using UnityEngine;
using Xunit;

public class SpellDescriptionColorTests
{
    [Fact]
    public void FriendlySpellsKeepTheirColourOthersTakeTheirElementsColourFromTheInventoryConfig()
    {
        // The config is the asset SingletonScriptableObject loads from Resources by its type name.
        if (Resources.Load<InventoryConfig>("InventoryConfig") == null)
            Resources.Register("InventoryConfig", ScriptableObject.CreateInstance<InventoryConfig>());
        // The colours go into the config instance that the spell reads, and they are set before
        // the first lookup.
        var config = InventoryConfig.Instance;
        config.fireElementColor = new Color(1f, 0.5f, 0f);
        config.iceElementColor = Color.blue;

        var spell = ScriptableObject.CreateInstance<SpellData>();
        spell.elementalType = ElementalType.Fire;
        Assert.Equal(new Color(1f, 0.5f, 0f), spell.GetSpellDescriptionColor());

        spell.elementalType = ElementalType.Ice;
        Assert.Equal(Color.blue, spell.GetSpellDescriptionColor());

        // An element without a config colour shows white.
        spell.elementalType = ElementalType.Neutral;
        Assert.Equal(Color.white, spell.GetSpellDescriptionColor());

        // isFriendly is set before fire comes back, so green wins over the config's orange fire
        // colour.
        spell.isFriendly = true;
        spell.spellDescriptionColor = Color.green;
        spell.elementalType = ElementalType.Fire;
        Assert.Equal(Color.green, spell.GetSpellDescriptionColor());
    }
}
