using UnityEngine;

public class debanh : MonoBehaviour
{
    private Rigidbody2D rg;
    // Start is called before the first frame update
    void Start()
    {
        rg = GetComponent<Rigidbody2D>();
        // After 2 seconds the body becomes static and stops reacting to physics.
        Invoke("_debanh",2f);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void _debanh()
    {
        rg.bodyType = RigidbodyType2D.Static;
    }
}
