/*
 * Entity with a readable and settable isTimerComplete flag.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface ITimerCompleteEntity : Entitas.IEntity {

    bool isTimerComplete { get; set; }
}
