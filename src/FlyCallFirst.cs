using UnityEngine;

/// <summary>
/// On the fly unit: tells the buyer once, when the unit first runs, so its charge restarts.
/// </summary>
public class FlyCallFirst : MonoBehaviour
{
	public delegate void CheckMoveObj();
	public CheckMoveObj checkMoveObjDelegate;

	private void Start()
	{
		if (this.checkMoveObjDelegate != null)
		{
			this.checkMoveObjDelegate();
		}
	}
}
