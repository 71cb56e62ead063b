using UnityEngine;
using UnityEngine.SceneManagement;

public class intro : MonoBehaviour
{
    void Start()
    {
        // Holds the intro screen for 2 seconds before loading the menu.
        Invoke("menu", 2f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void menu()
    {
        SceneManager.LoadScene("menu");
    }

}
