/*
 * Dresses Girl1 from UI toggles and scores the outfit. Start gathers each category's toggles,
 * Update copies the sprite at the selected toggle's index onto a named scene object, and each
 * category handler plays Control's click sound and recomputes totalp through CheckPoints.
 * DoneChange hands off to Control, which switches to Girl2 or starts the final comparison once
 * both girls are done. Control reads totalp for the score board and the fireworks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class girl1 : MonoBehaviour
{
    /// <summary>
    /// Toggle i of menuList shows child i of itemList, so both must keep the same order and
    /// itemList needs at least as many children.
    /// </summary>
    public GameObject menuList;
    public GameObject itemList;

    public GameObject hairList;
    public GameObject dressList;
    public GameObject shoeList;
    public GameObject purseList;
    public GameObject neckList;
    public GameObject earList;
    public GameObject doneBtn1;

    /// <summary>
    /// Indexed by toggle position, so each array must match the order of its toggle list and be at
    /// least as long.
    /// </summary>
    public Sprite[] Hairs;
    public Sprite[] Dresses;
    public Sprite[] Shoes;
    public Sprite[] Ears;
    public Sprite[] Necks;
    public Sprite[] Purses;

    Toggle[] menuTgle;
    Toggle[] allhairs;
    Toggle[] alldresses;
    Toggle[] allshoes;
    Toggle[] allears;
    Toggle[] allnecks;
    Toggle[] allpurses;

    /// <summary>
    /// Points per category kept between calls; a category with no toggle on keeps its last value, 0
    /// before the first match.
    /// </summary>
    int hairp;
    int dressp;
    int shoep;
    int earp;
    int neckp;
    int pursep;
    public int totalp;

    void Start()
    {
        // GetComponentsInChildren without includeInactive skips toggles under inactive objects, so
        // these lists must be active when Start runs or the arrays come back short and CheckPoints
        // indexes past their end.
        menuTgle = menuList.GetComponentsInChildren<Toggle>();
        allhairs = hairList.GetComponentsInChildren<Toggle>();
        alldresses = dressList.GetComponentsInChildren<Toggle>();
        allshoes = shoeList.GetComponentsInChildren<Toggle>();
        allears = earList.GetComponentsInChildren<Toggle>();
        allnecks = neckList.GetComponentsInChildren<Toggle>();
        allpurses = purseList.GetComponentsInChildren<Toggle>();
        // Scores the default selection at once so totalp is valid before any click.
        CheckPoints();
    }

    void Update()
    {
        // Runs every frame using GameObject.Find, so "Hair1", "Dress1", "Shoe1", "Ear1", "Bag1"
        // and "Neck1" must exist and be active; if two toggles in one list are on, the higher
        // index wins.
        for (int i = 0; i < allhairs.Length; i++)
        {
            if (allhairs[i].isOn == true)
            {
                GameObject.Find("Hair1").GetComponent<SpriteRenderer>().sprite = Hairs[i];
            }
        }
        for (int i = 0; i < alldresses.Length; i++)
        {
            if (alldresses[i].isOn == true)
            {
                GameObject.Find("Dress1").GetComponent<SpriteRenderer>().sprite = Dresses[i];
            }
        }
        for (int i = 0; i < allshoes.Length; i++)
        {
            if (allshoes[i].isOn == true)
            {
                GameObject.Find("Shoe1").GetComponent<SpriteRenderer>().sprite = Shoes[i];
            }
        }
        for (int i = 0; i < allears.Length; i++)
        {
            if (allears[i].isOn == true)
            {
                GameObject.Find("Ear1").GetComponent<SpriteRenderer>().sprite = Ears[i];
            }
        }
        for (int i = 0; i < allpurses.Length; i++)
        {
            if (allpurses[i].isOn == true)
            {
                GameObject.Find("Bag1").GetComponent<SpriteRenderer>().sprite = Purses[i];
            }
        }
        for (int i = 0; i < allnecks.Length; i++)
        {
            if (allnecks[i].isOn == true)
            {
                GameObject.Find("Neck1").GetComponent<SpriteRenderer>().sprite = Necks[i];
            }
        }


    }

    /// <summary>
    /// Shows only the item panel whose menu toggle is on and hides the rest.
    /// </summary>
    public void MenuChange()
    {
        Control.instance.PlayButtonSd();
        for (int i = 0; i < menuTgle.Length; i++)
        {

            if (menuTgle[i].isOn == true)
            {
                itemList.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                itemList.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Every category handler does the same two steps, so CheckPoints rescores all six categories
    /// whichever one was clicked.
    /// </summary>
    public void HairOn()
    {
        Control.instance.PlayButtonSd();
        CheckPoints();
    }
    public void DressOn()
    {
        Control.instance.PlayButtonSd();
        CheckPoints();
    }
    public void ShoeOn()
    {
        Control.instance.PlayButtonSd();
        CheckPoints();
    }
    public void EarOn()
    {
        Control.instance.PlayButtonSd();
        CheckPoints();
    }
    public void NeckOn()
    {
        Control.instance.PlayButtonSd();
        CheckPoints();
    }
    public void PurseOn()
    {
        Control.instance.PlayButtonSd();
        CheckPoints();
    }

    /// <summary>
    /// Fixed point table per toggle index, which needs at least 6 hair, 14 dress, 6 shoe and 7
    /// neck, ear and purse toggles. Choosing the first item everywhere gives 19+36+9+0+0+0 = 64;
    /// the top item in each list gives 23+47+15+13+13+14 = 125.
    /// </summary>
    public void CheckPoints()
    {
        // Hair Point
        if (allhairs[0].isOn == true)
        {
            hairp = 19;
        }
        else if (allhairs[1].isOn == true)
        {
            hairp = 18;
        }
        else if (allhairs[2].isOn == true)
        {
            hairp = 23;
        }
        else if (allhairs[3].isOn == true)
        {
            hairp = 22;
        }
        else if (allhairs[4].isOn == true)
        {
            hairp = 20;
        }
        else if (allhairs[5].isOn == true)
        {
            hairp = 17;
        }
        // Dress Point
        if (alldresses[0].isOn == true)
        {
            dressp = 36;
        }
        else if (alldresses[1].isOn == true)
        {
            dressp = 37;
        }
        else if (alldresses[2].isOn == true)
        {
            dressp = 38;
        }
        else if (alldresses[3].isOn == true)
        {
            dressp = 40;
        }
        else if (alldresses[4].isOn == true)
        {
            dressp = 39;
        }
        else if (alldresses[5].isOn == true)
        {
            dressp = 41;
        }
        else if (alldresses[6].isOn == true)
        {
            dressp = 44;
        }
        else if (alldresses[7].isOn == true)
        {
            dressp = 42;
        }
        else if (alldresses[8].isOn == true)
        {
            dressp = 47;
        }
        else if (alldresses[9].isOn == true)
        {
            dressp = 40;
        }
        else if (alldresses[10].isOn == true)
        {
            dressp = 41;
        }
        else if (alldresses[11].isOn == true)
        {
            dressp = 43;
        }
        else if (alldresses[12].isOn == true)
        {
            dressp = 46;
        }
        else if (alldresses[13].isOn == true)
        {
            dressp = 45;
        }
     
        // Shoe Point
        if (allshoes[0].isOn == true)
        {
            shoep = 9;
        }
        else if (allshoes[1].isOn == true)
        {
            shoep = 11;
        }
        else if (allshoes[2].isOn == true)
        {
            shoep = 15;
        }
        else if (allshoes[3].isOn == true)
        {
            shoep = 14;
        }
        else if (allshoes[4].isOn == true)
        {
            shoep = 10;
        }
        else if (allshoes[5].isOn == true)
        {
            shoep = 13;
        }
        // Neck Point
        if (allnecks[0].isOn == true)
        {
            // Index 0 of necks, ears and purses scores 0 in its own if, and a separate chain
            // handles the other indices, so a later toggle that is also on overrides it.
            neckp = 0;
        }
        if (allnecks[1].isOn == true)
        {
            neckp = 9;
        }
        else if (allnecks[2].isOn == true)
        {
            neckp = 12;
        }
        else if (allnecks[3].isOn == true)
        {
            neckp = 11;
        }
        else if (allnecks[4].isOn == true)
        {
            neckp = 10;
        }
        else if (allnecks[5].isOn == true)
        {
            neckp = 8;
        }
        else if (allnecks[6].isOn == true)
        {
            neckp = 13;
        }
        //Ears Point
        if (allears[0].isOn == true)
        {
            earp = 0;
        }
        if (allears[1].isOn == true)
        {
            earp = 8;
        }
        else if (allears[2].isOn == true)
        {
            earp = 10;
        }
        else if (allears[3].isOn == true)
        {
            earp = 12;
        }
        else if (allears[4].isOn == true)
        {
            earp = 9;
        }
        else if (allears[5].isOn == true)
        {
            earp = 11;
        }
        else if (allears[6].isOn == true)
        {
            earp = 13;
        }
        //Purses Point
        if (allpurses[0].isOn == true)
        {
            pursep = 0;
        }
        if (allpurses[1].isOn == true)
        {
            pursep = 14;
        }
        else if (allpurses[2].isOn == true)
        {
            pursep = 12;
        }
        else if (allpurses[3].isOn == true)
        {
            pursep = 13;
        }
        else if (allpurses[4].isOn == true)
        {
            pursep = 12;
        }
        else if (allpurses[5].isOn == true)
        {
            pursep = 10;
        }
        else if (allpurses[6].isOn == true)
        {
            pursep = 9;
        }



        // The sum Control compares against Girl2's and counts up to on the score board.
        totalp = hairp + dressp + shoep + earp + neckp + pursep;
        Debug.Log(totalp);
    }

    /// <summary>
    /// Plays the click sound and requests an ad before handing off through ReadyNext.
    /// </summary>
    public void DoneChange()
    {
        Control.instance.PlayButtonSd();

        SDKManager.GetInstance().AdShowRequest_Unity("Ad", 1001);
        Debug.LogError("11111");
        StartCoroutine(ReadyNext());

    }
    /// <summary>
    /// After 0.5 s hides this girl's done button and marks Girl1 done; if Girl2 is already done the
    /// finale starts, otherwise Control switches to Girl2.
    /// </summary>
    IEnumerator ReadyNext()
    {
        yield return new WaitForSeconds(0.5f);
        doneBtn1.SetActive(false);
        Control.instance.DoneGirl1();

        if (Control.instance.g2done)
        {
            Control.instance.ReadytoFinal();
        }
        else
        {
            Control.instance.ChangeGirl2();
        }
    }

}
