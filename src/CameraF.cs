/*
 * Keeps the camera chasing a point on the line from the world origin through the player, at the
 * player's position multiplied by the camera slider value, while its rotation eases toward facing
 * the player. Awake places it three times farther out, so the first frames sweep inward. When the
 * level finishes, the static finish event drops the follow speed to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraF : MonoBehaviour {


    Slider CameraSlider;

    GameObject target;

    public float speed = 5;

    public float lookAtSpeed = 6;

    void Awake()
    {
        CameraSlider = GameObject.FindGameObjectWithTag("CameraSlider").GetComponent<Slider>();
        target = GameObject.FindGameObjectWithTag("Player");

        CameraSlider.value = GameSettings.SliderValue;
        // E.g. a player at (0,0,10) with slider 3 starts the camera at (0,0,90), while LateUpdate
        // then heads for (0,0,30).
        transform.position = target.transform.position * CameraSlider.value * 3;
        transform.LookAt(target.transform.position, transform.up);
    }

    void Start()
    {
        LevelController.onFinish += ChangeSpeed;
    }

    void LateUpdate()
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position, transform.up), Time.deltaTime * lookAtSpeed);
        transform.position = Vector3.Lerp(transform.position, target.transform.position * CameraSlider.value, speed * Time.deltaTime);
        
 
    }

    void ChangeSpeed()
    {
        speed = 1f;
    }

    /// <summary>
    /// The event is static, so leaving the handler attached would keep calling into this camera
    /// after it is gone.
    /// </summary>
    void OnDisable()
    {
        LevelController.onFinish -= ChangeSpeed;
    }
}
