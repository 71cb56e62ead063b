using UnityEngine;

public class InstanStart : MonoBehaviour
{
    public GameObject copy;
    // Start is called before the first frame update
    void Start()
    {
        // Spawns one copy of the prefab at this position when the scene starts.
        Instantiate(copy, transform.position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
