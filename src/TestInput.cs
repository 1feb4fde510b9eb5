/*
 * Draws a spline with the mouse: each left press adds a new segment at the cursor, and while the
 * button is held, that segment follows the cursor on the z = 0 plane.
 */
using UnityEngine;

public class TestInput : MonoBehaviour {
	
	public CurvySpline csroot;
	public CurvySplineSegment lastcs;
	Vector3 posHelper;
	int index=0;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Mouse0)){
			index++;
			lastcs=csroot.Add();
			posHelper=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			posHelper.z=0;
			lastcs.transform.position=posHelper;
		}

		if(Input.GetKey(KeyCode.Mouse0)){
			posHelper=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			posHelper.z=0;
			lastcs.transform.position=posHelper;
			csroot.Refresh();
		}
	}
}
