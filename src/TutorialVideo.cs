using UnityEngine;

/// <summary>
/// Shows one reward-video note at a time: objNote holds the note objects in TypeNote order.
/// </summary>
public class TutorialVideo : MonoBehaviour
{
	public static TutorialVideo instan;
	[SerializeField]
	private GameObject[] objNote;

	private void Awake()
	{
		if (instan == null)
		{
			instan = this;
		}
	}

	public void DisplayNote(TypeNote type)
	{
		for (int i = 0; i < this.objNote.Length; i++)
		{
			this.objNote[i].SetActive(i == (int)type);
		}
	}

	public void OffAllNote()
	{
		foreach (GameObject note in this.objNote)
		{
			note.SetActive(false);
		}
	}
}
