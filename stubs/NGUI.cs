// Stand-in for NGUI, the UI package the game uses: UITexture, UILabel, UIButton (a press on it runs
// its onClick, through the engine stand-in's input), EventDelegate and NGUITools.DestroyChildren.
using System.Collections.Generic;
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public Texture mainTexture;
}

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = new Color(1f, 1f, 1f, 1f);
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;

	public EventDelegate(Callback callback) { this.callback = callback; }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public void Execute() { callback(); }
}

public static class NGUITools
{
	public static void DestroyChildren(Transform t)
	{
		while (t.childCount > 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}
}
