/*
 * Deactivates its own object at wake when the graphics setting is 1.
 */
using UnityEngine;

public class GraphicSwitch : MonoBehaviour {


    void Awake()
    {
        if (GameSettings.Graphics == 1)
        {
            this.gameObject.SetActive(false);
            
        }
    }
}
