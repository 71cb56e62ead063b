/*
 * UI callbacks that reload the current scene by build index or load a named scene, and that show
 * or hide panels. Pausing sets Time.timeScale to 0, and _nopause restores it to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class control : MonoBehaviour
{
    public GameObject bestcs;
    public GameObject pause;

    void Start()
    {
       
    }
    void Update()
    {

    }
    public void _choilai()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void _menu()
    {
        SceneManager.LoadScene("menu");
    }
    public void _level()
    {
        SceneManager.LoadScene("level1");

    }
    public void _bestscore()
    {
        bestcs.SetActive(true);
    }
    public void _nobestscore()
    {
        bestcs.SetActive(false);
    }
    public void _pause()
    {
        // A zero time scale halts physics and makes Time.deltaTime zero, so any deltaTime-driven
        // movement freezes.
        Time.timeScale = 0f;
        pause.SetActive(true);
    }
    public void _nopause()

    {
        Time.timeScale = 1f;
        pause.SetActive(false);
    }
}
