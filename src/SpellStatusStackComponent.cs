/*
 * Stacks over-time effects per target with counts; the PrimaryEntityIndex allows only one stack
 * entity per target and generates a lookup by that target.
 */
using UnityEngine;
using System.Collections.Generic;
using CatQuest.Data;
using Entitas.CodeGeneration;
using Entitas.CodeGeneration.Attributes;
using Entitas;

[Combat]
public class SpellStatusStackComponent : IComponent {

    [PrimaryEntityIndex] // Linked to the target Entitys status component.
    public GameEntity target;

    public List<SpellStatusStackEntry> entries;
}

public class SpellStatusStackEntry {
    public int count;
    public CatQuest.Data.OverTimeEffect overTimeEffect;
}
