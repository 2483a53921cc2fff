using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    float t = 0f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        // Once more than 2 seconds of frame time have built up, the scene named LoadScene is
        // loaded again.
        if (t > 2)
        {
            t = 0f;
            SceneManager.LoadScene("LoadScene");
        }
    }
}
