using UnityEngine;

public class CraRotation : MonoBehaviour {
public float speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates by speed degrees every frame, so the spin rate depends on frame rate.
		transform.Rotate (Vector3.down * speed);
	}
}
