/*
 * Public methods to play the tien clip, deactivate this object, and add _score (20 by default) to
 * the shared SCORE total.
 */
using UnityEngine;

public class tiengameoject : MonoBehaviour
{
    public int _score = 20;
    private AudioSource audio1;
    public AudioClip tien;

    void Start()
    {
        audio1 = GetComponent<AudioSource>();

    }

    public void _tiensuond()
    {
        audio1.PlayOneShot(tien);
    }
    public void _fasleOb()
    {
        gameObject.SetActive(false);
    }
    public void _addpoint()
    {
        SCORE.Addpoint(_score);
    }
}
