/*
 * Checks whether a collider entering this trigger carries the "player" tag.
 */
using UnityEngine;

public class desmung : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D ot)
    {
        if(ot.tag =="player")
        {


        }
    }
}
