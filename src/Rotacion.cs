using UnityEngine;

public class Rotacion : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Angles are degrees per second, so the spin is the same at any frame rate.
        transform.Rotate(new Vector3(10, 45, 35) * Time.deltaTime);
    }
}
