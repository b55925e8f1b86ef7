/*
 * Moves the ball by physics force, taken from either the joystick or device tilt;
 * GameSettings.Control picks between them once, in Awake. Force is applied only while blocked is
 * false and the ball touches a Path or StartPoint object. The collision and trigger callbacks keep
 * onPath and inCenter up to date.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	private Rigidbody rb;
	public float speed;
	private Transform cameraTrans;        // Transform of the camera (for "world" movement)
    private Quaternion calibrationQuaternion;
	public bool joysticOn;
	public bool blocked;
	public bool onPath;
	public bool inCenter;
	public float tiltSensitivity;
	
	void Awake()
	{
		rb = this.gameObject.GetComponent<Rigidbody>();
		joysticOn = GameSettings.Control == 0;
	}

	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		cameraTrans = GameObject.FindGameObjectWithTag("MainCamera").transform;
        CalibrateAccelerometer();
	}
	
	void FixedUpdate()
	{
		if(!blocked && onPath)
		{
			Vector3 movement = Vector3.zero;
			
			if(joysticOn)
			{
				movement = Joystic.jPos;
			}
			else
			{
				// The calibration rotation maps the tilt captured at calibration onto (0,0,-1).
				// Holding the device in that pose gives zero x and y, so no push.
				movement = calibrationQuaternion * Input.acceleration;
				// Each axis is scaled, then clamped to ±1. With tiltSensitivity 3, a reading of
				// 0.5 becomes 1.5, which is clamped to 1.
				movement = new Vector3(Mathf.Clamp(movement.x * tiltSensitivity, -1f, 1f), Mathf.Clamp(movement.y * tiltSensitivity, -1f, 1f), Mathf.Clamp(movement.z * tiltSensitivity, -1f, 1f));
			}
			
			// Only x and y are used, along the camera's right and up axes, so z is dropped.
			Vector3 rightMovement = cameraTrans.right * movement.x;
			Vector3 upMovement = cameraTrans.up * movement.y;
			Vector3 force = rightMovement + upMovement;
			rb.AddForce(force * speed);
		}
	}

    public void CalibrateAccelerometer()
    {
		if(!joysticOn)
		{
			Vector3 accelerationSnapshot = Input.acceleration;
			Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
			calibrationQuaternion = Quaternion.Inverse(rotateQuaternion);
		}
    }
	
	void OnCollisionEnter(Collision col)
	{
		if(col.transform.tag == "Path" || col.transform.tag == "StartPoint")
		{
			onPath = true;
		}
	}
	
	/// <summary>
	/// Because onPath is set again on every contact step, leaving one path piece cannot keep it
	/// false while another piece is still touching.
	/// </summary>
	void OnCollisionStay(Collision col)
	{
		if(col.transform.tag == "Path" || col.transform.tag == "StartPoint")
		{
			onPath = true;
		}
	}
	
	void OnCollisionExit(Collision col)
	{
		if(col.transform.tag == "Path" || col.transform.tag == "StartPoint")
		{
			onPath = false;
		}
	}

	void OnTriggerEnter(Collider other)
    {
		if (other.tag == "CubeCenter")
        {
			inCenter = true;
        }
    }

	void OnTriggerStay(Collider other)
    {
		if (other.tag == "CubeCenter")
        {
			inCenter = true;
        }
    }
	
	void OnTriggerExit(Collider other)
    {
		if (other.tag == "CubeCenter")
        {
			inCenter = false;
        }
    }
}
