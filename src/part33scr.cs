/*
 * A five-key piano puzzle: each piano call checks one letter against the next position in answer,
 * and all five in order drop every pianoScr in gos. A wrong letter resets progress to zero, so
 * after F, A, F a new attempt must start again. Once the hero is below y 13, g1 and g2 are hidden,
 * and any trigger contact calls fastAct(34).
 */
using UnityEngine;

public class part33scr : partScr {
    private string answer = "FAGEE";
    private int i;
    private bool flag;
    public GameObject g1, g2;
    public GameObject[] gos;
    void Awake()
    {
        instance = this;
        if (!flag && HeroScr.instance.getY() < 13)
        {
            flag = true;
            g1.SetActive(false);
            g2.SetActive(false);
        }
    }

    void Start ()
    {
        
    }

    void FixedUpdate()
    {
        if (!flag && HeroScr.instance.getY() < 13)
        {
            flag = true;
            g1.SetActive(false);
            g2.SetActive(false);
        }
    }
    public void piano(string letter)
    {
        // After a solve, later presses are ignored.
        if (i >= 5)
            return;

        if(letter == answer[i].ToString())
        {
            i++;
            if (i == 5)
                win();
        }
        else
        {
            i = 0;
        }
    }

    void win()
    {
        for (int i = 0; i < gos.Length; i++)
            gos[i].GetComponent<pianoScr>().goDown();
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        StoryScr.instance.fastAct(34);
    }
}
