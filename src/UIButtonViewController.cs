/*
 * Adds click-listener registration for a Unity Button to the select, deselect and pointer
 * callbacks inherited from UISelectableViewController; the button field must be assigned in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Sirenix.OdinInspector;

[ExecuteInEditMode]
public class UIButtonViewController : UISelectableViewController
{
    [Required]
    [SerializeField]
    private Button button;

    public override void Awake()
    {
        base.Awake();
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public void AddButtonPressed(UnityAction callback)
    {
        // Each call adds the listener again, so registering twice gives two calls per click.
        button.onClick.AddListener(callback);
    }

    public void RemoveButtonPressed(UnityAction callback)
    {
        button.onClick.RemoveListener(callback);
    }
}
