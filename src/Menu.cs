using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
    

    // Use this for initialization
    void Start () {
  
       
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
    }
       

    //Play game
    public void LoadSceneByName(string name)
    {
        SceneManager.LoadScene(name);
    }


}
