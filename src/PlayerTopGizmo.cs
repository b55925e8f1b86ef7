/*
 * Keeps a marker above the player with its up axis pointing against the player's gravity
 * direction. Start finds the slider and the player by tag, and each physics step eases the marker
 * toward a point above the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerTopGizmo : MonoBehaviour
{
    private Slider CameraSlider;

    GameObject player;
    Gravity gravity;

    public float adjust;

    public float speed;

    void Start()
    {
        CameraSlider = GameObject.FindGameObjectWithTag("CameraSlider").GetComponent<Slider>();
        player = GameObject.FindGameObjectWithTag("Player");
        gravity = player.GetComponent<Gravity>();
    }

    void FixedUpdate()
    {
        transform.up = - gravity.direction;
        // Height is the slider value times 4, clamped to the range 6 to 9: a slider value of 2
        // gives 8 and a value of 1 gives 6.
        transform.localPosition = Vector3.LerpUnclamped(transform.localPosition, player.transform.localPosition + transform.up * Mathf.Clamp(CameraSlider.value * 4f, 6f, 9f), Time.deltaTime * speed);
    }
}
