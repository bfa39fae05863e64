/*
 * Generic stat that holds a base, a min, a max and a list of modifiers. Value is recomputed on
 * every read through GetModifiedStatValue, which subclasses override. The AddModifier overloads
 * create the modifier and return it as the handle for RemoveModifier.
 */
using System.Collections.Generic;

public class Stat<T>
{
    protected T _baseValue;
    public T baseValue
    {
        get { return _baseValue; }
        set { _baseValue = value; }
    }
    protected T _minValue;
    protected T _maxValue;

    protected List<StatModifier> modifiers = new List<StatModifier>();

    public Stat(T initialValue, T minValue, T maxValue)
    {
        _baseValue = initialValue;
        _minValue = minValue;
        _maxValue = maxValue;
    }

    public T Value
    {
        get
        {
            return GetModifiedStatValue();
        }
    }

    /// <summary>
    /// A float argument makes a multiply modifier and an int argument makes a flat one, so
    /// AddModifier(1) adds 1 while AddModifier(1f) adds the whole base again.
    /// </summary>
    public StatModifier AddModifier(float percent)
    {
        MultiplyStatModifier modifier = new MultiplyStatModifier(percent);
        modifiers.Add(modifier);
        return modifier;
    }

    public StatModifier AddModifier(int flat)
    {
        FlatStatModifier modifier = new FlatStatModifier(flat);
        modifiers.Add(modifier);
        return modifier;
    }

    /// <summary>
    /// Removes the first matching instance by reference; an unknown modifier changes nothing.
    /// </summary>
    public void RemoveModifier(StatModifier modifier)
    {
        modifiers.Remove(modifier);
    }

    /// <summary>
    /// Stats that don't override this always report default(T), ignoring the base and the
    /// modifiers.
    /// </summary>
    protected virtual T GetModifiedStatValue()
    {
        return default(T);
    }
}
