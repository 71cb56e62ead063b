using UnityEngine;
using UnityEngine.UI;
public class bestscore : MonoBehaviour
{
    Text _bestscore;
    // Start is called before the first frame update
    void Start()
    {
        _bestscore = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the same "h" key that SCORE writes, defaulting to 0 when no best exists.
        _bestscore.text = PlayerPrefs.GetFloat("h", 0).ToString("f0");
    }
}
