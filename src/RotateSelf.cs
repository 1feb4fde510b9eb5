/*
 * Spins the object about its z axis by speed degrees each physics step.
 */
using UnityEngine;

public class RotateSelf : MonoBehaviour
{
    public float speed = 2;
    
	void Start ()
    {
	
	}

    private void FixedUpdate()
    {
        transform.Rotate(Vector3.forward * speed);
    }

}
