/*
 * Scrolls the renderer's main texture offset by xSpeed and ySpeed per second, and disables itself
 * when GameSettings.Graphics is 1.
 */
using UnityEngine;

public class WaterFlow : MonoBehaviour {


    private Renderer tRenderer;

    public float xSpeed;
    public float ySpeed;

	// Use this for initialization
	void Awake () {

        tRenderer = gameObject.GetComponent<Renderer>();

        if(GameSettings.Graphics == 1)
        {
            // Disabling the component stops Update, so the texture stays still on that setting.
            enabled = false;
        }
        
        
	}
	
	// Update is called once per frame
	void Update () {
        // Reading Renderer.material creates a per-renderer material instance, so the scrolling
        // affects only this object.
        Vector2 newPos = new Vector2(tRenderer.material.GetTextureOffset("_MainTex").x + xSpeed * Time.deltaTime, tRenderer.material.GetTextureOffset("_MainTex").y + ySpeed * Time.deltaTime);
        tRenderer.material.SetTextureOffset("_MainTex", newPos);

    }
}
