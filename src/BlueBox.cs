/*
 * Toggles the first camera between a plain blue background and its skybox.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlueBox : MonoBehaviour {

	
	void Start () {
	
	}
	

	void Update () {
	
	}

    public void ChangeToGreenBox()
    {

        // Any clear mode other than a solid color switches to blue; a solid color switches back to
        // the skybox with black as the background color.
        if (Camera.allCameras[0].clearFlags != CameraClearFlags.Color)
        {
            Camera.allCameras[0].clearFlags = CameraClearFlags.Color;
            Camera.allCameras[0].backgroundColor = Color.blue;
        }

        else
        {
            Camera.allCameras[0].clearFlags = CameraClearFlags.Skybox;
            Camera.allCameras[0].backgroundColor = Color.black;
        }
    }
}
