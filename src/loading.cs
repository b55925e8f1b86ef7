/*
 * Turns its own object off on the first frame it runs, every time it is enabled.
 */
using UnityEngine;

public class loading : MonoBehaviour
{
    void Update()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
