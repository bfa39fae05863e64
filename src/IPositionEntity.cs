/*
 * Entity that can hold a Vector3 position, add it, replace it or remove it.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IPositionEntity : Entitas.IEntity {

    PositionComponent position { get; }
    bool hasPosition { get; }

    void AddPosition(Vector3 newValue);
    void ReplacePosition(Vector3 newValue);
    void RemovePosition();
}
