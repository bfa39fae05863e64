/*
 * Keeps a Slider's value in step with a 0 to 1 percentage set from code or the inspector, and
 * exposes the Slider's value-changed listeners. Awake fetches the Slider from the same GameObject
 * before running the base setup.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Sirenix.OdinInspector;

[ExecuteInEditMode]
public class UISliderViewController : UISelectableViewController
{
    [OnValueChanged("UpdateSlider")]
    [Range(0f, 1f)]
    [SerializeField]
    private float percentage;

    protected Slider slider;

    public override void Awake()
    {
        slider = GetComponent<Slider>();
        base.Awake();
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    private void UpdateSlider()
    {
        // Setting Slider.value clamps it to the slider's range and, when the value changes,
        // invokes onValueChanged, so SetPercentage also notifies registered callbacks.
        slider.value = percentage;
    }

    public void SetPercentage(float amount)
    {
        // The field keeps the amount exactly as passed in; only the slider's value is clamped.
        percentage = amount;
        UpdateSlider();
    }

    public void AddOnValueChangedCallback(UnityAction<float> callback)
    {
        slider.onValueChanged.AddListener(callback);
    }

    public void RemoveOnValueChangedCallback(UnityAction<float> callback)
    {
        slider.onValueChanged.RemoveListener(callback);
    }
}
