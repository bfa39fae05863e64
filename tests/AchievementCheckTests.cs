using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;
using Xunit;

public class AchievementCheckTests
{
    [Fact]
    public void OnlyANewEquipmentItemRaisesTheFashionistaTailsCheck()
    {
        var contexts = new Contexts();
        contexts.gameState.SetEquipmentList(new List<Equipment>());
        contexts.gameState.SetEquippedItems(
            new[] { new EquippedItem(), new EquippedItem(), new EquippedItem() },
            new[] { new EquippedItem(), new EquippedItem(), new EquippedItem() });
        var system = new AddEquipmentSystem(contexts);
        system.Initialize();
        var heard = new List<AchievementID>();
        UnityEngine.Events.UnityAction<AchievementID> listener = heard.Add;
        AchievementSystem.checkAchievement.AddListener(listener);
        try
        {
            var hat = ScriptableObject.CreateInstance<EquipmentItemData>();
            contexts.gameState.CreateAddEquipmentCommand(hat, 1);
            Assert.Equal(new[] { AchievementID.FashionistaTails }, heard);

            contexts.gameState.CreateAddEquipmentCommand(hat, 3);
            Assert.Equal(new[] { AchievementID.FashionistaTails }, heard);
            Assert.Equal(3 + 1, contexts.gameState.equipmentList.value[0].level);
        }
        finally
        {
            AchievementSystem.checkAchievement.RemoveListener(listener);
            system.TearDown();
        }
    }
}
