/*
 * Every 7.5 seconds, spawns a random prefab from the array at this object's position. It then
 * raises the spawner by 1.75 units, so each new spawn sits above the previous one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chuongvat : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _banh;
    private player play;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(_Banh());
    }
    private void FixedUpdate()
    {

    }
    IEnumerator _Banh()
    {
        yield return new WaitForSeconds(7.5f);
        Instantiate(_banh[Random.Range(0, _banh.Length)], transform.position, Quaternion.identity);
        Vector3 temp = transform.position;
        temp.y += 1.75f;
        transform.position = temp;
        // The coroutine restarts itself, so the spawn cycle repeats for as long as this object
        // lives.
        StartCoroutine(_Banh());
    }

}
