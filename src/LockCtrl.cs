using UnityEngine;

/// <summary>
/// Holds an m_Type value set in the Inspector; Unlock performs no action.
/// </summary>
public class LockCtrl : MonoBehaviour
{
    [SerializeField]
    public m_Type m_type;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Unlock()
    {

    }
}
