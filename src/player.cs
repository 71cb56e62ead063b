/*
 * Player logic. _Jump pushes the body up with lucnhay only while duocnhay is set, and touching a
 * collider tagged "duoc nhay" sets the flag again. Trigger tags cause everything else: hazards
 * deactivate the player after a delay, and pickups add score, a one-hit shield or a jump boost.
 * The first instance awakened becomes player.instance for the other scripts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class player : MonoBehaviour
{
    private Animator anim;
    private Rigidbody2D rg;
    public bool duocnhay;
    private float lucnhay;
    public GameObject over;
    public GameObject tienscore;
    public GameObject baove;
    public int score1;
    public float tangtoc;
    public bool baoveok;
    public bool tangtocok1;
    public GameObject quachan;
    public static player instance;

    private AudioSource audio1;
    public AudioClip hijump;
    public AudioClip die;
    public AudioClip haha;
    public AudioClip tangtocclip;
    public AudioClip chambanh;
    public AudioClip yayngan;

    private void Awake()
    {
        _makein();
    }
    void Start()
    {
        rg = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        audio1 = GetComponent<AudioSource>();
        // copyban reads this flag on every spawn to choose between its 0.35-unit and 3-unit
        // climbs.
        tangtocok1 = true;
        lucnhay = 750f;

    }
    void Update()
    {

    }
    public void _Jump()
    {
        if (duocnhay == true)
        {
            
            duocnhay = false;
            rg.AddForce(Vector3.up * lucnhay);
            anim.SetTrigger("Jump");
            audio1.PlayOneShot(hijump);
        }

    }
    void OnCollisionEnter2D(Collision2D ot)
    {
        if (ot.gameObject.tag == "duoc nhay")
        {
            duocnhay = true;
            audio1.PlayOneShot(chambanh);
        }
    }
    void OnTriggerEnter2D(Collider2D ot)
    {
        if (ot.tag == "die")
        {
            over.SetActive(true);
            audio1.PlayOneShot(die);
            // The player stays active for 1.2 seconds before doichet deactivates it. Another
            // hazard within that window schedules one more call.
            Invoke("doichet", 1.2f);

        }
        if (ot.tag == "qua")
        {
            // A shield absorbs exactly one hit and is then used up. The struck object is stored in
            // quachan, so qua still reacts to that object after baoveok has been cleared.
            if(baoveok == true)
            {
                baoveok = false;
                quachan = ot.gameObject;
                baove.SetActive(false);
                audio1.PlayOneShot(yayngan);
            }
            else
            {
                over.SetActive(true);
                audio1.PlayOneShot(die);
                Invoke("doichet", 1.2f);

            }

        }
        if (ot.tag == "mung")
        {

            // Adds score1 to the static SCORE.score every time a "mung" trigger is entered.
            SCORE.Addpoint(score1);
        }
        if (ot.tag == "tienscore")
        {
            tienscore.SetActive(true);
            Destroy(ot.gameObject);
            audio1.PlayOneShot(yayngan);
        }
        if(ot.tag == "baove")
        {
            baove.SetActive(true);
            Destroy(ot.gameObject);
            baoveok = true;
            audio1.PlayOneShot(yayngan);

        }
        // The boost lasts 10 seconds from the latest pickup.
        if(ot.tag =="tangtov")
        {
            
            lucnhay = 870;
            // Any pending reset is cancelled first, so the timer from an earlier pickup can't end
            // a later boost early.
            CancelInvoke("_lucnhayreset");
            Invoke("_lucnhayreset", 10f);
            Destroy(ot.gameObject);
            audio1.PlayOneShot(tangtocclip);
     
        }



    }
    void doichet()
    {
        gameObject.SetActive(false);
    }
    private void _makein()
    {
        if(instance == null)
        {
            instance = this;
        }    
    }
    void _lucnhayreset()
    {
        lucnhay = 750f;
    }
}
