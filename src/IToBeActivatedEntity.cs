/*
 * Entity with a readable and settable isToBeActivated flag.
 */
using CatQuest.Data;
using UnityEngine;

public interface IToBeActivatedEntity : Entitas.IEntity {

    bool isToBeActivated { get; set; }
}
