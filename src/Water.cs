/*
 * Shows or hides the water object and its light together through one SetActive call.
 */
using CatQuest.Data;
using DG.Tweening;
using UnityEngine;

public class Water : MonoBehaviour
{
    [SerializeField] GameObject water;
    [SerializeField] GameObject light;

    public void SetActive(bool active)
    {
        water.SetActive(active);
        light.SetActive(active);
    }
}
