using UnityEngine;

public class JoysticImg : MonoBehaviour {

    //Just to check if joy is on

}
