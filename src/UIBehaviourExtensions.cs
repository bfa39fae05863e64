/*
 * Exposes uGUI pointer events as Relays without subclassing. Each extension method finds or adds a
 * small forwarding component on the target's GameObject and returns that component's relay.
 * Because the component is reused, repeated calls for the same event and object return the same
 * relay, so listeners added in OnEnable can be removed in OnDisable. Each forwarder implements one
 * EventSystems handler interface and dispatches the event data it receives.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Sigtrap.Relays;

public class UIBehaviour_OnPointerEnter : MonoBehaviour, IPointerEnterHandler
{
    public Relay<PointerEventData> 				relay				= new Relay<PointerEventData>();
    
	void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        // Enter events are forwarded only while the hardware cursor is visible; when the cursor is
        // hidden, hover reactions are skipped.
        if(Cursor.visible)
            this.relay.Dispatch(eventData);
    }
}

public class UIBehaviour_OnPointerExit : MonoBehaviour, IPointerExitHandler
{
	public Relay<PointerEventData>				relay				= new Relay<PointerEventData>();

	void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
	{
		this.relay.Dispatch(eventData);
	}
}

public class UIBehaviour_OnPointerUp : MonoBehaviour, IPointerUpHandler
{
	public Relay<PointerEventData>				relay				= new Relay<PointerEventData>();

	void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
	{
		this.relay.Dispatch(eventData);
	}
}

public class UIBehaviour_OnPointerDown : MonoBehaviour, IPointerDownHandler
{
	public Relay<PointerEventData>				relay				= new Relay<PointerEventData>();

	void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
	{
		this.relay.Dispatch(eventData);
	}
}

public class UIBehaviour_OnPointerClick : MonoBehaviour, IPointerClickHandler
{
	public Relay<PointerEventData>				relay				= new Relay<PointerEventData>();

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		this.relay.Dispatch(eventData);
	}
}

public static class UIBehaviourExtensions
{
    public static Relay<PointerEventData> OnPointerEnterAsRelay(this UIBehaviour component)
    {
        // The relay belongs to the GameObject, not to the component passed in, so every
        // UIBehaviour on that object shares it.
        return GetOrAddComponent<UIBehaviour_OnPointerEnter>(component.gameObject).relay;
    }

    public static Relay<PointerEventData> OnPointerExitAsRelay(this UIBehaviour component)
    {
        return GetOrAddComponent<UIBehaviour_OnPointerExit>(component.gameObject).relay;
    }

	public static Relay<PointerEventData> OnPointerUpAsRelay(this UIBehaviour component)
	{
		return GetOrAddComponent<UIBehaviour_OnPointerUp>(component.gameObject).relay;
	}

	public static Relay<PointerEventData> OnPointerDownAsRelay(this UIBehaviour component)
	{
		return GetOrAddComponent<UIBehaviour_OnPointerDown>(component.gameObject).relay;
	}

    public static Relay<PointerEventData> OnPointerClickAsRelay(this UIBehaviour component)
    {
        return GetOrAddComponent<UIBehaviour_OnPointerClick>(component.gameObject).relay;
    }

    static private T GetOrAddComponent<T>(GameObject gameObject)
        where T : Component
    {
        var value = gameObject.GetComponent<T>();
        // Unity's overloaded equality treats a missing component as null, so this check works on
        // the GetComponent result.
        if (value == null)
        {
            value = gameObject.AddComponent<T>();
        }

        return value;
    }
}
