/*
 * Turns UGUI pointer events into per-object delegates. Get returns the listener already on an
 * object or adds one, and callers append handlers with +=. A click invokes OnClick and a pointer
 * exit invokes OnHover, each passing the object itself; delegates left unset are skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// 继承UnityEngine.EventSystems.EventTrigger，方便在按钮中添加UGUIEventListener脚本
public class UGUIEventListener : EventTrigger {
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go);

	public VoidDelegate OnClick = null;
	public BoolDelegate OnHover = null;
    
	public static UGUIEventListener Get(GameObject go)
    {
        UGUIEventListener listener = go.GetComponent<UGUIEventListener>();
        if (listener == null)
            listener = go.AddComponent<UGUIEventListener>();
        return listener;
    }

	public override void OnPointerClick(PointerEventData eventData) {
		if(OnClick != null) {
			OnClick(gameObject);
		}
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		if(OnHover != null) {
			OnHover(gameObject);
		}
	}
}
