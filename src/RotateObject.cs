using UnityEngine;

public class RotateObject : MonoBehaviour {
    public float speed;

	// Update is called once per frame
	void Update () {

        gameObject.transform.Rotate(Vector3.left * speed * Time.deltaTime);

	}
}
