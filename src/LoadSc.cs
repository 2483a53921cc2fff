/*
 * Shows the scene it sits in for three seconds, then loads MenuScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSc : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(StartMenu());

    }
    IEnumerator StartMenu()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("MenuScene");
    }
}
