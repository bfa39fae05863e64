/*
 * Entity whose timer holds a float remaining time and an update flag; each Add or Replace sets
 * both values together.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public interface ITimerEntity : Entitas.IEntity {

    TimerComponent timer { get; }
    bool hasTimer { get; }

    void AddTimer(float newRemainingTime, bool newUpdate);
    void ReplaceTimer(float newRemainingTime, bool newUpdate);
    void RemoveTimer();
}
