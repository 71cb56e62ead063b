/*
 * Keeps this object trailing nhanvat at the offset captured in Start, closing a smotthing ×
 * deltaTime fraction of the gap each physics step.
 */
using UnityEngine;

public class Camera1 : MonoBehaviour
{
    public Transform nhanvat;
    public float smotthing;
    private Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        offset = transform.position - nhanvat.position;
    }
    private void FixedUpdate()
    {
        Vector3 DesPosition = nhanvat.position + offset;
        transform.position = Vector3.Lerp(transform.position, DesPosition, smotthing * Time.deltaTime);
    }

}
