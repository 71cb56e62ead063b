using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class banhtangtoc : MonoBehaviour
{
    public GameObject[] banhtt;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(banh());
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Spawns one random prefab every 0.4 seconds by restarting itself; an empty array throws on
    /// indexing.
    /// </summary>
    IEnumerator banh()
    {
        yield return new WaitForSeconds(0.4f);
        Instantiate(banhtt[Random.Range(0, banhtt.Length)], transform.position, Quaternion.identity);
        StartCoroutine(banh());
    }
}
