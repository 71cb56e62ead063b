/*
 * After 1.9 seconds, activates the three assigned objects and then deactivates its own game
 * object.
 */
using UnityEngine;

public class READY : MonoBehaviour
{
    public GameObject start1;
    public GameObject start2;
    public GameObject nhacstart;
    void Start()
    {
        Invoke("_start", 1.9f);
    }
    void _start()
    {
        start1.SetActive(true);
        start2.SetActive(true);
        nhacstart.SetActive(true);
        gameObject.SetActive(false);
    }


}
