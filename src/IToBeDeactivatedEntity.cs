/*
 * Entity with a readable and settable isToBeDeactivated flag.
 */
using CatQuest.Data;
using UnityEngine;

public interface IToBeDeactivatedEntity : Entitas.IEntity {

    bool isToBeDeactivated { get; set; }
}
