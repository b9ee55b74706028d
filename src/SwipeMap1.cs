/*
 * Lets the player drag a map object along X or Y, with the axis chosen by stypeSwipe each frame.
 * While pressed, the map follows the pointer at its grab offset, but only while it lies strictly
 * between the two anchors, and each frame it is clamped back inside them. On release its
 * Rigidbody2D is flung by the pointer's last movement. While released, a map that has drifted past
 * the move bounds eases back toward the bound it crossed.
 */
using UnityEngine;

public enum StypeSwipe{
	X,
	Y
}

public class SwipeMap1 : MonoBehaviour {
	
	/// <summary>
	/// Both modes read the same four bound transforms, using x in X mode and y in Y mode.
	/// </summary>
	public StypeSwipe stypeSwipe;
	[SerializeField] float speed;
	[SerializeField] float force;

	[SerializeField] GameObject selectMapObject;
	[SerializeField] Transform posAnchorLeft;
	[SerializeField] Transform posAnchorRight;
	[SerializeField] Transform posMoveLeft;
	[SerializeField] Transform posMoveRight;
	Vector3 positionMouseDown;
	Vector3 thisPos;
	/// <summary>
	/// Offset between pointer and map on the scrolled axis, so a drag moves the map without
	/// snapping its position to the pointer.
	/// </summary>
	float yFloat;
	float xFloat;
	/// <summary>
	/// Touch count seen on the last frame; a change re-takes the offset.
	/// </summary>
	int touchCountOld;
	// Update is called once per frame
	void Update () 
	{
		if(stypeSwipe == StypeSwipe.X)
		{
			ScrollMapTouchX ();
		}else
			ScrollMapTouchY();
	}

	#region movemap X
	void ScrollMapTouchX ()
	{
		Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		// When the finger count changes the offset is re-taken, so the map does not jump to follow
		// a different touch point.
		if(Input.touchCount != touchCountOld)
		{
			touchCountOld = Input.touchCount;
			xFloat = mouseWorldPos.x -  selectMapObject.transform.position.x;
		}

		if(!Input.GetMouseButton(0))
		{
			// While released the offset is refreshed every frame, ready for the first pressed
			// frame.
			xFloat = mouseWorldPos.x -  selectMapObject.transform.position.x;
			if(selectMapObject.transform.position.x > posMoveRight.position.x
			   || selectMapObject.transform.position.x < posMoveLeft.position.x)
			{
				CheckPosMapX();
			}	
		}

		else
		{
			// The map follows the pointer only while strictly between the anchors; the inset clamp
			// below is what lets it pass this test again after hitting an anchor.
			if(selectMapObject.transform.position.x > posAnchorLeft.position.x)
			{
				if(selectMapObject.transform.position.x < posAnchorRight.transform.position.x)
				{
					selectMapObject.transform.position = new Vector3 (mouseWorldPos.x - xFloat,
					                                                  selectMapObject.transform.position.y, 
					                                                  selectMapObject.transform.position.z);
				}
			}
		}
		// Example: with the left anchor at x -10, a map at -10.5 is put at -9.9; left at exactly
		// -10 it would fail the strict test above and stop following the drag.
		CheckPosAnchorX();

		if(Input.GetMouseButtonUp(0))
		{
			if(selectMapObject.transform.position.x > posAnchorLeft.position.x)
			{
				if(selectMapObject.transform.position.x < posAnchorRight.transform.position.x)
				{
					// The fling is the last frame's "Mouse X" axis value times force, e.g. 0.5 and
					// 10 give 5 units per second; the Rigidbody2D then carries the map on.
					selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(Input.GetAxisRaw("Mouse X") * force, 0);
				}
			}
		}


	}
	/// <summary>
	/// Same steps as ScrollMapTouchX, without re-taking the offset when the touch count changes.
	/// </summary>
	void ScrollMapX ()
	{
		Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		if(!Input.GetMouseButton(0))
		{
			xFloat = mouseWorldPos.x -  selectMapObject.transform.position.x;
			if(selectMapObject.transform.position.x > posMoveRight.position.x
			   || selectMapObject.transform.position.x < posMoveLeft.position.x)
			{
				CheckPosMapX();
			}	
		}
		
		else
		{
			if(selectMapObject.transform.position.x > posAnchorLeft.position.x)
			{
				if(selectMapObject.transform.position.x < posAnchorRight.transform.position.x)
				{
					selectMapObject.transform.position = new Vector3 (mouseWorldPos.x - xFloat,
					                                                  selectMapObject.transform.position.y, 
					                                                  selectMapObject.transform.position.z);
				}
			}
		}
		CheckPosAnchorX();
		
		if(Input.GetMouseButtonUp(0))
		{
			if(selectMapObject.transform.position.x > posAnchorLeft.position.x)
			{
				if(selectMapObject.transform.position.x < posAnchorRight.transform.position.x)
				{
					selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(Input.GetAxisRaw("Mouse X") * force, 0);
				}
			}
		}

		
	}

	/// <summary>
	/// Keeps the map 0.1 inside an anchor rather than on it.
	/// </summary>
	void CheckPosAnchorX()
	{
		if(selectMapObject.transform.position.x < posAnchorLeft.position.x)
		{
			Vector3 posNew = selectMapObject.transform.position;
			selectMapObject.transform.position = new Vector3( posAnchorLeft.position.x + 0.1f,
			                                                 posNew.y, posNew.z);
		}
		else if(selectMapObject.transform.position.x > posAnchorRight.position.x)
		{
			Vector3 posNew = selectMapObject.transform.position;
			selectMapObject.transform.position = new Vector3( posAnchorRight.position.x - 0.1f,
			                                                 posNew.y, posNew.z);
		}
	}

	void CheckPosMapX()
	{
		if(selectMapObject.transform.position.x < posMoveLeft.position.x)
		{
			// Called on each released frame while the map is outside, so it eases toward that
			// bound a little each frame for as long as it stays past it.
			MoveFlowPos(posMoveLeft.position);
			return;
		}else if(selectMapObject.transform.position.x > posMoveRight.position.x)
		{
			MoveFlowPos(posMoveRight.position);
			return;
		}
	}
	#endregion

	#region moveMap Y
	
	void ScrollMapTouchY ()
	{
		Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		if(Input.touchCount != touchCountOld)
		{
			touchCountOld = Input.touchCount;
			yFloat = mouseWorldPos.y - selectMapObject.transform.position.y;
		}

		if(!Input.GetMouseButton(0))
		{
			yFloat = mouseWorldPos.y -  selectMapObject.transform.position.y;
			if(selectMapObject.transform.position.y > posMoveRight.position.y
			   || selectMapObject.transform.position.y < posMoveLeft.position.y)
			{
				CheckPosMapY();
			}	
		}
		
		else
		{
			// In Y mode the "Right" transforms are the upper limits and the "Left" ones the lower
			// limits.
			if(selectMapObject.transform.position.y < posAnchorRight.transform.position.y)
			{
				if(selectMapObject.transform.position.y > posAnchorLeft.position.y)
				{
					selectMapObject.transform.position = new Vector3 (selectMapObject.transform.position.x,
					                                                  mouseWorldPos.y - yFloat, 
					                                                  selectMapObject.transform.position.z);
				}
			}
		}
		CheckPosAnchorY();
		
		if(Input.GetMouseButtonUp(0))
		{
			if(selectMapObject.transform.position.y < posAnchorRight.transform.position.y)
			{
				if(selectMapObject.transform.position.y > posAnchorLeft.position.y)
				{
					// The fling uses the "Mouse Y" axis the same way as the X mode uses "Mouse X".
					selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, Input.GetAxisRaw("Mouse Y") * force);
				}
			}
		}
		
		
	}

	/// <summary>
	/// Same steps as ScrollMapTouchY, without the touch-count offset reset.
	/// </summary>
	void ScrollMapY ()
	{
		Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		if(!Input.GetMouseButton(0))
		{
			yFloat = mouseWorldPos.y -  selectMapObject.transform.position.y;
			if(selectMapObject.transform.position.y > posMoveRight.position.y
			   || selectMapObject.transform.position.y < posMoveLeft.position.y)
			{
				CheckPosMapY();
			}	
		}
		
		else
		{
			if(selectMapObject.transform.position.y < posAnchorRight.transform.position.y)
			{
				if(selectMapObject.transform.position.y > posAnchorLeft.position.y)
				{
					selectMapObject.transform.position = new Vector3 (selectMapObject.transform.position.x,
					                                                  mouseWorldPos.y - yFloat, 
					                                                  selectMapObject.transform.position.z);
				}
			}
		}
		CheckPosAnchorY();
		
		if(Input.GetMouseButtonUp(0))
		{
			if(selectMapObject.transform.position.y < posAnchorRight.transform.position.y)
			{
				if(selectMapObject.transform.position.y > posAnchorLeft.position.y)
				{
					selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, Input.GetAxisRaw("Mouse Y") * force);
				}
			}
		}
		
		
	}

	void CheckPosAnchorY()
	{
		if(selectMapObject.transform.position.y > posAnchorRight.position.y)
		{
			Vector3 posNew = selectMapObject.transform.position;
			selectMapObject.transform.position = new Vector3( posNew.x, 
			                                                 posAnchorRight.position.y - 0.1f,
			                                                 posNew.z);
		}
		else if(selectMapObject.transform.position.y < posAnchorLeft.position.y)
		{
			Vector3 posNew = selectMapObject.transform.position;
			selectMapObject.transform.position = new Vector3( posNew.x,
			                                                 posAnchorLeft.position.y + 0.1f,
			                                                 posNew.z);
		}
	}
	
	void CheckPosMapY()
	{
		if(selectMapObject.transform.position.y < posMoveLeft.position.y)
		{
			MoveFlowPos(posMoveLeft.position);
			return;
		}else if(selectMapObject.transform.position.y > posMoveRight.position.y)
		{
			MoveFlowPos(posMoveRight.position);
			return;
		}
	}



	
	#endregion
	

	
	void MoveFlowPos(Vector3 posTarget)
	{
		// Stopping the body first keeps a fling from carrying the map away while it eases back.
		selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
		// Lerp covers a fraction deltaTime*speed of the remaining gap each frame, e.g. 0.02 s and
		// speed 5 give 10%; a fraction of 1 or more snaps straight to the target. All three
		// coordinates approach the target transform, not only the scrolled one.
		Vector3 posTargetFlow = Vector3.Lerp(selectMapObject.transform.position,
		                                     posTarget, 
		                                     Time.deltaTime*speed);
		selectMapObject.transform.position = posTargetFlow;
	}
}
