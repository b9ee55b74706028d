/*
 * 0.2 s after Start, reparents each listed button under this object and moves it to z = -20,
 * keeping its world x and y.
 */
using UnityEngine;

public class FixPosButton : MonoBehaviour
{
	[SerializeField]
	private Transform[] button;
	
	private void Start()
	{
		base.Invoke("SetPos", 0.2f);
	}

	private void SetPos()
	{
		foreach (Transform buttonTransform in this.button)
		{
			buttonTransform.SetParent(base.transform);
			buttonTransform.position = new Vector3(buttonTransform.position.x, buttonTransform.position.y, -20f);
		}
	}
}
