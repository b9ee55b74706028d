using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small UI effects of the game scene.
/// </summary>
public class UiGame : MonoBehaviour
{
	public static UiGame instan;
	/// <summary>
	/// Each object's own scale, kept from its first spring so a spring during a spring returns to it.
	/// </summary>
	private Dictionary<GameObject, Vector3> scaleOwn = new Dictionary<GameObject, Vector3>();

	private void Awake()
	{
		if (instan == null)
		{
			instan = this;
		}
	}

	/// <summary>
	/// Pops the object to scale, then back to its own scale after time real seconds, so it also
	/// springs while the game is paused.
	/// </summary>
	public void SpringyObj(GameObject obj, Vector3 scale, float time)
	{
		if (!this.scaleOwn.ContainsKey(obj))
		{
			this.scaleOwn[obj] = obj.transform.localScale;
		}
		obj.transform.localScale = scale;
		base.StartCoroutine(this.BackScale(obj, time));
	}

	private IEnumerator BackScale(GameObject obj, float time)
	{
		yield return base.StartCoroutine(CoroutineUtil.WaitForRealSeconds(time));
		obj.transform.localScale = this.scaleOwn[obj];
	}
}
