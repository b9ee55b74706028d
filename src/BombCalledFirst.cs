using UnityEngine;

/// <summary>
/// On the bomb: tells the buyer once, when the bomb first runs, so one charged bomb is spent.
/// </summary>
public class BombCalledFirst : MonoBehaviour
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
