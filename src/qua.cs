/*
 * Moves an obstacle along x at speed and destroys it after 5 seconds. When it touches the player
 * while the player has a shield, or when it is the player's stored quachan, it stops and plays its
 * die animation and sound.
 */
using UnityEngine;

public class qua : MonoBehaviour
{
    public float speed;
    private Animator anim;
    private AudioSource audio1;
    public AudioClip die;

    void Start()
    {
        Destroy(gameObject, 5f);
        anim = GetComponent<Animator>();
        audio1 = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 temp = transform.position;
        temp.x += speed * Time.deltaTime;
        transform.position = temp;

    }
    void OnTriggerEnter2D(Collider2D ot)
    {
        if (ot.tag == "player" && (player.instance.baoveok == true || player.instance.quachan == gameObject))
        {
            anim.SetTrigger("die");
            speed = 0f;
            audio1.PlayOneShot(die);
        }
    }
    /// <summary>
    /// Destroys the object at once, instead of waiting for the 5-second timer.
    /// </summary>
    public void _die()
    {
        Destroy(gameObject);
    }
}
