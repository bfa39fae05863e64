using System;
using System.Collections.Generic;
using System.Reflection;
using CatQuest.Data;
using UnityEngine;
using Xunit;

public class UpgradeShopTests
{
    // A prefab's view as the editor wires it: every unset component or object field (or array or
    // list) it serializes gets its own child object(s), and the project's own views among them are
    // wired the same way.
    static T Wired<T>(GameObject go) where T : Component
    {
        return (T)Wire(go.AddComponent(typeof(T)), 0);
    }

    static Component Wire(Component target, int depth)
    {
        // The component as its constructor leaves it: an array or list empty on the target but null
        // here is one the engine filled, unset in the prefab.
        object bare = Activator.CreateInstance(target.GetType(), true);
        for (Type t = target.GetType(); t != null && t.Assembly == typeof(GUIBase).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                object value = f.GetValue(target);
                if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || value != null && !(value is UnityEngine.Object o && o == null)
                    && !(value is System.Collections.ICollection { Count: 0 } && f.GetValue(bare) == null)) continue;
                var child = new GameObject(f.Name);
                child.transform.SetParent(target.transform);
                if (f.FieldType == typeof(GameObject)) f.SetValue(target, child);
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType != typeof(Transform))
                {
                    var c = child.AddComponent(f.FieldType);
                    f.SetValue(target, depth < 3 && f.FieldType.Assembly == typeof(GUIBase).Assembly ? Wire(c, depth + 1) : c);
                }
                else if (f.FieldType.IsArray && typeof(Component).IsAssignableFrom(f.FieldType.GetElementType()) && !f.FieldType.GetElementType().IsAbstract)
                {
                    // Lists of parts (icon rows, hints) hold five.
                    var parts = Array.CreateInstance(f.FieldType.GetElementType(), 5);
                    for (int i = 0; i < 5; i++) parts.SetValue(Wire(new GameObject(f.Name + i).AddComponent(f.FieldType.GetElementType()), depth + 1), i);
                    f.SetValue(target, parts);
                }
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && typeof(Component).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                {
                    var parts = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
                    for (int i = 0; i < 5; i++) parts.Add(Wire(new GameObject(f.Name + i).AddComponent(f.FieldType.GetGenericArguments()[0]), depth + 1));
                    f.SetValue(target, parts);
                }
                else if (f.FieldType.IsArray) f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
        }
        return target;
    }

    [Fact]
    public void ConfirmingASpellUpgradeRaisesItsLevelAndTakesItsCostFromTheGold()
    {
        var contexts = InventoryCommandTests.NewGame(heroMana: 10);
        var systems = new GameStateSystems(contexts);
        systems.Initialize();
        Resources.Register("InventoryConfig", ScriptableObject.CreateInstance<InventoryConfig>());
        var state = contexts.gameState;
        var spell = ScriptableObject.CreateInstance<SpellData>();
        spell.baseUpgradeCost = 250;
        spell.instantEffects = new List<InstantEffect> { new InstantEffect { isPrimaryEffect = true, value = 10, valuePerLevel = 2 } };
        spell.overtimeEffects = new List<OverTimeEffect>();
        state.CreateAddSpellCommand(spell, 1);
        state.ReplaceGold(300);

        var gui = Wired<GUIBase>(new GameObject("GUIBase"));
        contexts.gUI.SetGUIBase(gui);
        var mask = typeof(MasterPanelViewController).GetField("blackMask", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(gui.panelCollection) as Component;
        mask.gameObject.AddComponent<Canvas>();
        var shop = Wired<UpgradePanelViewControllerV2>(new GameObject("ArcaneUniversity"));
        var detail = Wired<UpgradeDetailViewController>(new GameObject("Detail"));
        detail.Initialize(shop);
        detail.isActive = true;
        detail.SetSelectedSpell(state.GetObtainedSpell(spell));
        detail.UpdateView();

        // The player presses submit on the spell, then yes on the confirmation.
        Assert.True(detail.HandleInput(UIInputActions.Submit));
        var confirmation = (ConfirmationPanelViewController)typeof(UpgradePanelViewControllerV2)
            .GetField("confirmationPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(shop);
        confirmation.ProcessInput(0, UIInputActions.Submit);

        Assert.Equal(2, state.GetObtainedSpell(spell).level);
        Assert.Equal(300 - 250, state.gold.value);
        systems.TearDown();
    }
}
