using UnityEngine;
using System.Collections.Generic;

public class DrawPath : MonoBehaviour {
	[SerializeField] bool isDrawRoad;
	public Transform tranPosInRoundParent;

	[SerializeField] Color pathColor = default(Color);//color of path

	[HideInInspector]public int alarmIndex;
	public void DrawPathNew(){
		DrawPathHelper(PosArray(), pathColor, true);
	}
	List<float> lisAngle = new List<float>();
	List<Vector3> lisPointSmoot = new List<Vector3>();
	List<Vector3> lisPointMove = new List<Vector3>();
	/// <summary>
	/// Returns the same list instance that each DrawPathNew clears and refills.
	/// </summary>
	public List<Vector3> pointMoves_Lis{
		get{ return lisPointSmoot;}
	}
	public List<float> angleZ_Lis{
		get{ return lisAngle;}
	}
	/// <summary>
	/// Resampling step in world units. A smaller step produces more points and angles.
	/// </summary>
	private float smootPoitMove = 0.0068f;

    private void OnDrawGizmos() {
        if(isDrawRoad){
			DrawPathHelper(PosArray(), pathColor, false);
        }
    }
	/// <summary>
	/// Uses the tranPosInRoundParent children when there are at least two, otherwise this object's
	/// own children.
	/// </summary>
	Vector3[] PosArray(){
		if (tranPosInRoundParent.childCount > 1) {
			List<Vector3> pos = new List<Vector3> ();
			pos.Clear ();
			for (int i = 0; i < tranPosInRoundParent.childCount; i++) {
				pos.Add (tranPosInRoundParent.GetChild (i).transform.position);
			}
			return pos.ToArray ();
		}else{
			return ChildsToPosArray ();
		}
	}
    Vector3[] ChildsToPosArray() {//Convert Child objects into a Vector3 array "path"
        List<Vector3> pos = new List<Vector3>();
        pos.Clear();
		// PathControlPointGenerator reads suppliedPath[2], so at least two points are needed. New
		// points keep world position and so sit at the world origin.
		if (transform.childCount < 2) {
			GameObject point1 = new GameObject ("Point1");
			point1.transform.SetParent (transform);
			GameObject point2 = new GameObject ("Point2");
			point2.transform.SetParent (transform);
		}
        for (int i = 0; i < transform.childCount; i++) {
            pos.Add(transform.GetChild(i).transform.position);
        }
        return pos.ToArray();
    }

    /// <summary>
    /// Samples the spline at path.Length * 20 + 1 points (5 points give 101 samples). It then walks
    /// them in fixed steps of smootPoitMove, storing one position and one heading per step.
    /// </summary>
    void DrawPathHelper(Vector3[] path, Color color, bool isPlayGame) {
        
        Vector3[] vector3s = PathControlPointGenerator(path);
		lisPointMove.Clear ();
		//Line Draw
		Vector3 prevPt = Interp(vector3s, 0);
		lisPointMove.Add (prevPt);
		Gizmos.color = color;  //Line color
		int SmoothAmount = path.Length * 20; //Amount of smoothing to use
		for (int i = 1; i <= SmoothAmount; i++) {
			float param = i / (float)SmoothAmount;
			Vector3 currPt = Interp(vector3s, param);
			lisPointMove.Add (currPt);
			//adding for draw curve
			if (!isPlayGame) {
				Gizmos.DrawLine (currPt, prevPt); //Draw the line between the 2 points
			}
			prevPt = currPt;
		}
		if (isPlayGame) {
			lisPointSmoot.Clear();
			lisAngle.Clear ();
			Vector3 vectMove = lisPointMove [0];
			lisPointSmoot.Add (vectMove);
			// Headings are in degrees from Atan2, measured from the x axis.
			float angle = Mathf.Atan2 (lisPointMove[1].y - vectMove.y, lisPointMove[1].x - vectMove.x) * 180 / Mathf.PI;
			lisAngle.Add (angle);
			float angleOld = angle;
			for (int i = 0; i < lisPointMove.Count - 1; i++) {
				 // MoveTowards returns the target exactly once it is within one step, which ends
				 // this loop.
				 while(vectMove != lisPointMove[i + 1])
				{
					vectMove = Vector3.MoveTowards(vectMove, lisPointMove [i+1], smootPoitMove);
					float angleNew = Mathf.Atan2 (lisPointMove[i + 1].y - vectMove.y, lisPointMove[i + 1].x - vectMove.x) * 180 / Mathf.PI;
					// Atan2 returns -180 to 180, so only 0, ±90 and 180 can match. The step that
					// lands on the point gives Atan2(0,0) = 0, and this branch replaces it with
					// the previous heading.
					if (angleNew != 0 && angleNew != 90 && angleNew != -90 && angleNew != 180 && angleNew != 270 && angleNew != 360) {
						lisAngle.Add (angleNew);
						angleOld = angleNew;

					}else{
						lisAngle.Add (angleOld);
					}
					// lisPointSmoot and lisAngle grow together, so the same index refers to the
					// same step.
					lisPointSmoot.Add(vectMove);
				}
			}
			// Walks back from the second-to-last point until the point lies at least 4.68 units
			// (in x and y) from the end. It stops at 0 on shorter roads.
			alarmIndex = lisPointSmoot.Count - 2;
			while(alarmIndex > 0 && Vector2.Distance(lisPointSmoot[alarmIndex] ,lisPointSmoot[lisPointSmoot.Count - 1]) < 4.68f)
			{
				alarmIndex--;
			}
		}

    }

    /// <summary>
    /// Adds one phantom point at each end by reflection. With P1 = (0,0) and P2 = (1,0), P0 becomes
    /// (-1,0).
    /// </summary>
    Vector3[] PathControlPointGenerator(Vector3[] path) {
        Vector3[] newPath = path;
		int offset = 2;
        Vector3[] suppliedPath = new Vector3[newPath.Length + offset];
        //uiltin System method for Array copy (can use for loop as well)
        System.Array.Copy(newPath, 0, suppliedPath, 1, newPath.Length); //puts the beginning and end of the supplied path in the correct location in the array for the rest of the methods to work conistently.

        suppliedPath[0] = suppliedPath[1] + (suppliedPath[1] - suppliedPath[2]); //Supply the beginning point relative to the 2nd point in the line
			//Supply the end point relative to the 2nd to the last point in the line
        suppliedPath[suppliedPath.Length - 1] = suppliedPath[suppliedPath.Length - 2] + (suppliedPath[suppliedPath.Length - 2] - suppliedPath[suppliedPath.Length - 3]); 

        //handles the start == end instance (create phantom control point by copying the first position and placing it at the end/beginning of the array)
        //or to make circular shaped loops
        if (suppliedPath[1] == suppliedPath[suppliedPath.Length - 2]) {
            Vector3[] LoopSpline = new Vector3[suppliedPath.Length];//makes it the correct length
            System.Array.Copy(suppliedPath, LoopSpline, suppliedPath.Length);
            LoopSpline[0] = LoopSpline[LoopSpline.Length - 3];
            LoopSpline[LoopSpline.Length - 1] = LoopSpline[2];
            suppliedPath = new Vector3[LoopSpline.Length];
            System.Array.Copy(LoopSpline, suppliedPath, LoopSpline.Length); //copies the point to the array from the LoopSpline array.
        }
        return (suppliedPath); //returns the suppliedPath.
    }
    /// <summary>
    /// Curvature / Smoothing method
    /// </summary>
    Vector3 Interp(Vector3[] pts, float t) {
        // Sections equal real point count minus 1. With 4 real points there are 3 sections, and t
        // = 0.5 gives currPt 1 with u 0.5. The clamp makes t = 1 use the last section with u = 1.
        int numSections = pts.Length - 3;
        int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
        float u = t * numSections - currPt;
        
        Vector3 a = pts[currPt];
        Vector3 b = pts[currPt + 1];
        Vector3 c = pts[currPt + 2];
        Vector3 d = pts[currPt + 3];

        // Uniform Catmull-Rom between b and c: u = 0 yields b and u = 1 yields c.
        return .5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }
}
