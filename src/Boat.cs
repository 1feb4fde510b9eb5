using UnityEngine;

public class Boat : MonoBehaviour {

	float orgY;

	float waveSpeed = 1;

	float moveDis = 0.2f;
	// Use this for initialization
	void Start () {
		orgY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		// Bobs ±0.2 around the start height, and tilts ±3 degrees 1.5 rad ahead; one cycle lasts
		// about 6.3 s.
		transform.position = new Vector3 (transform.position.x,orgY + moveDis * Mathf.Sin(Time.time * waveSpeed),transform.position.z);
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x,transform.localEulerAngles.y, 3 * Mathf.Sin(Time.time * waveSpeed + 1.5f));
	}
}
