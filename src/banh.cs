/*
 * Slides a spawned object along x at a random speed from 2 to 4.5 and destroys it after 30
 * seconds. Movement stops at x = 0 or when the object touches a "player" collider. The first
 * instance to wake becomes the static instan.
 */
using UnityEngine;

public class banh : MonoBehaviour
{
    public static banh instan;
    public float speed;
    /// <summary>
    /// This value is static and read every frame, so 0 moves every instance right and 1 moves it
    /// left. A spawner writing it also redirects objects that are still moving.
    /// </summary>
    public static int move;
    private AudioSource audio1;
    public AudioClip banhclip;

    private void Awake()
    {
        _makein();
        speed = Random.Range(2f,4.5f);

    }

    void Start()
    {
        Destroy(gameObject, 30f);
        audio1 = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(move == 0)
        {
            Vector3 temp = transform.position;
            temp.x += speed * Time.deltaTime;
            transform.position = temp;
            if (transform.position.x >= 0)
            {
                speed = 0;
            }


        }
        if(move == 1)
        {
            Vector3 temp = transform.position;
            temp.x -= speed * Time.deltaTime;
            transform.position = temp;
            if(transform.position.x <= 0)
            {
                speed = 0;
            }

        
        }


    }
    private void _makein()
    {
        if(instan == null)
        {
            instan = this;
        }
    }
    private void OnCollisionEnter2D(Collision2D ot)
    {
        if (ot.gameObject.tag == "player")
        {
            speed = 0f;
            audio1.PlayOneShot(banhclip);

        }
    }
}
