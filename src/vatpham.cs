/*
 * Slides this object along x at speed units per second and destroys it after 5 seconds.
 */
using UnityEngine;

public class vatpham : MonoBehaviour
{
    public float speed;
    void Start()
    {
        Destroy(gameObject, 5f);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 temp = transform.position;
        temp.x += speed * Time.deltaTime;
        transform.position = temp;
    }
}
