using UnityEngine;
using UnityEngine.UI;

public class GreenBox : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public void ChangeToGreenBox()
    {

        //Background color to green
        if(Camera.allCameras[0].clearFlags != CameraClearFlags.SolidColor)
        {
            Camera.allCameras[0].clearFlags = CameraClearFlags.SolidColor;
            Camera.allCameras[0].backgroundColor = Color.green;
        }
        else
        {
            Camera.allCameras[0].clearFlags = CameraClearFlags.Skybox;
            Camera.allCameras[0].backgroundColor = Color.black;
        }
      

    }

   

}
