/*
 * Entity with a readable and settable isDestroyed flag.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface IDestroyedEntity : Entitas.IEntity {

    bool isDestroyed { get; set; }
}
