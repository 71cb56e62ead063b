/*
 * Every 1.5 seconds, spawns a random prefab 3 units to the right or left of this spawner and sets
 * banh.move. Right-side spawns get 1 and travel left, and left-side spawns get 0 and travel right.
 * The spawner then climbs 0.35 units while player.instance.tangtocok1 is true, or 3 units while it
 * is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class copyban : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _banh;
    private player play;
    void Start()
    {
        StartCoroutine(_Banh());
    }
    private void FixedUpdate()
    {

    }

    IEnumerator _Banh()
    {

        yield return new WaitForSeconds(1.5f);

        // The next cycle is scheduled before this cycle's work. If a later step throws, the spawn
        // chain still continues.
        StartCoroutine(_Banh());

        bool spawnRight = Random.Range(0, 2) == 0 ? true : false;

        Vector3 spawnPosition;

        if (spawnRight)
        {
            spawnPosition = new Vector3(transform.position.x + 3f, transform.position.y, 0);
            banh.move = 1;
        }
        else
        {
            spawnPosition = new Vector3(transform.position.x - 3f, transform.position.y, 0);
            banh.move = 0;
        }
        Instantiate(_banh[Random.Range(0, _banh.Length)], spawnPosition, Quaternion.identity);

        if (player.instance.tangtocok1 == true)
        {
            Vector3 temp = transform.position;
            temp.y += 0.35f;
            transform.position = temp;
        }
        if (player.instance.tangtocok1 == false)
        {
            Vector3 temp = transform.position;
            temp.y += 3f;
            transform.position = temp;
        }

    }

}
