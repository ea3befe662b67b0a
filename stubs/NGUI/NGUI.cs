// Stand-in for NGUI's widgets and events: buttons, labels, sprites, the click listener and EventDelegate.
// Nothing is drawn; a click is the example sending OnClick to an active object.
using UnityEngine;

public class UIButton : MonoBehaviour { }

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public void Execute()
	{
		if (callback != null) callback();
	}
}
