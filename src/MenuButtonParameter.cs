using UnityEngine;

/// <summary>
/// Text colours of the pause panel's reward texts: normal, or can-choose when a video is loaded.
/// </summary>
public class MenuButtonParameter : MonoBehaviour
{
	public static MenuButtonParameter instan;
	[SerializeField]
	private Color colorTextNormal;
	[SerializeField]
	private Color colorTextCanChose;

	private void Awake()
	{
		if (instan == null)
		{
			instan = this;
		}
	}

	public void PateColorTextNormal(TextMesh text)
	{
		text.color = this.colorTextNormal;
	}

	public void PateColorTextCanChose(TextMesh text)
	{
		text.color = this.colorTextCanChose;
	}
}
