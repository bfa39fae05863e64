/*
 * Gives grouped Entitas systems a common base type; neither constructor does any setup.
 */
using Entitas;

public class Feature : Entitas.Systems {

    public Feature(string name) {}

    public Feature() {}
}
