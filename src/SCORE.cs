using UnityEngine;
using UnityEngine.UI;
public class SCORE : MonoBehaviour
{

    Text textsc;
    /// <summary>
    /// Static, so it survives scene reloads; Start resets it to zero.
    /// </summary>
    public static float score = 0;
    public static int scorelevel;
    const string High_score = "High Score";
    // Start is called before the first frame update
    void Start()
    {
        textsc = GetComponent<Text>();
        score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        textsc.text = score.ToString("f0");

       
        // Saves a new best immediately whenever the live score exceeds the stored "h" value.
        if (score > PlayerPrefs.GetFloat("h"))
        {
            PlayerPrefs.SetFloat("h",score);
        }
    }
    public static void Addpoint(int _score)
    {
        score += _score;
    }
}
