/*
 * Hides its own game object when a trigger tagged "die" enters.
 */
using UnityEngine;

public class baove : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D ot)
    {
        if(ot.tag =="die")
        {
            gameObject.SetActive(false);
        }
    }
}
