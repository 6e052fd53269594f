using UnityEngine;

public class ControlCamara : MonoBehaviour {

	public GameObject p1;
	private Vector3 offset;

	// Use this for initialization
	void Start () {
		// Offset taken once at start, so the camera keeps its initial distance and angle.
		offset = transform.position - p1.transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		transform.position = p1.transform.position + offset;
	}
}
