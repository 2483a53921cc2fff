/*
 * Keeps one exit-confirmation controller alive across scene loads: holding Escape opens the Exit
 * panel, ExitYes quits the application and ExitNo closes the panel again.
 */
using UnityEngine;

public class ExitUI : MonoBehaviour
{
    public GameObject Exit;

    private static ExitUI instance = null;

    public static ExitUI GetInstance()
    {
        if (instance == null)
        {
            instance = new ExitUI();
        }
        return instance;
    }

    void Awake()
    {
        // A copy arriving with a later scene load is destroyed at once, so only the first one
        // stays registered.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject); //保证实例不会被释放
            instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so the panel is reactivated for as long
        // as Escape stays down.
        if (Input.GetKey(KeyCode.Escape))
        {
            ExitGame();
        }
    }
    public void ExitGame()
    {
        Exit.SetActive(true);
    }

    public void ExitYes()
    {
        Application.Quit();
    }
    public void ExitNo()
    {
        Exit.SetActive(false);
    }
}
