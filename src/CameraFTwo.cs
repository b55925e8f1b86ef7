/*
 * Camera follow with two modes, picked each frame from the ball's inCenter flag. While the flag is
 * set, the camera eases toward the CameraPos object at the full speed. Otherwise it eases toward
 * the player's position multiplied by the slider value, at 30% of that speed. In both modes its
 * rotation eases toward facing the player. The finish event drops speed to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFTwo : MonoBehaviour
{

    Slider CameraSlider;
    GameObject target;
    public float speed;
    public float lookAtSpeed;
    public float lastSliderValue;
    public Vector3 cameraAdjust;
	Ball ball;
	GameObject CameraPosObj;

    void Awake()
    {
        CameraSlider = GameObject.FindGameObjectWithTag("CameraSlider").GetComponent<Slider>();
		CameraPosObj = GameObject.FindGameObjectWithTag ("CameraPos");
        target = GameObject.FindGameObjectWithTag("Player");
		ball = target.GetComponent<Ball>();
        // Starts far back on the negative z axis, so the opening frames swing in toward the ball.
        transform.position = new Vector3 (0,0, -100);
        lastSliderValue = CameraSlider.maxValue;
    }

    void Start()
    {
        LevelController.onFinish += ChangeSpeed;
    }


    void LateUpdate()
    {
		if (ball.inCenter) {
			transform.position = Vector3.Lerp (transform.position, CameraPosObj.transform.position, speed * Time.deltaTime);
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (target.transform.position - transform.position, transform.up), Time.deltaTime * lookAtSpeed);
		} else {

			Vector3 posToGo = target.transform.position * CameraSlider.value;
			// E.g. speed 5 gives a lerp factor of 1.5 per second.
			float minSpeed = speed * 0.3f; 
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position, transform.up), Time.deltaTime * lookAtSpeed);
			transform.position = Vector3.Lerp (transform.position, posToGo, minSpeed * Time.deltaTime);

		}
    }
    void ChangeSpeed()
    {
        speed = 1;
    }

    /// <summary>
    /// Removes the static finish handler so it does not outlive this component.
    /// </summary>
    void OnDisable()
    {
        LevelController.onFinish -= ChangeSpeed;
    }
}
