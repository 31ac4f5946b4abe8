/*
 * Sets up a scene from StoryScr.nowLevel: Awake rebuilds the saved sub-stages 33001 to 33005 by
 * hiding m1, changing texts and enabling objects. minusOne counts down from four; from the fourth
 * call on, it stops the hero, swaps m1 for m2, shows a text, saves 33001 and enables the icon's
 * collider. set64, set66 and set67 apply the later text stages.
 */
using UnityEngine;

public class DopScr : MonoBehaviour
{
    public static DopScr instance;
    public GameObject m1;
    public GameObject m2, icon, sbl, glitches, gw2,ball;
    public LocTextScr lts;

    private int ost = 4;
    void Awake()
    {
        instance = this;

        // StoryScr.instance must already exist when this Awake runs.
        if (StoryScr.instance.nowLevel == 33001) {
            m1.SetActive(false);
            lts.setText("text1_63");
        }
        if (StoryScr.instance.nowLevel == 33002) {
            m1.SetActive(false);
            // Stage 33002 shows sbl and resets its scale to one.
            sbl.SetActive(true);
            lts.setText("text1_63");
            sbl.transform.localScale = Vector3.one;
        }
        if (StoryScr.instance.nowLevel == 33003) {
            m1.SetActive(false);
            set64();
        }
        if (StoryScr.instance.nowLevel == 33004) {
            m1.SetActive(false);
            // Stage 33004 adds makeHard on sblIconScr, on top of the text that stage 33005 also
            // uses.
            FindObjectOfType<sblIconScr>().makeHard();
            set67();
        }
        if (StoryScr.instance.nowLevel == 33005) {
            m1.SetActive(false);
            icon.SetActive(false);
            set67();
            ball.SetActive(true);
        }
    }
    public void set64()
    {
        lts.setText("text1_64");
        lts.setText("text1_65", 3);
        glitches.SetActive(true);
        gw2.SetActive(true);
        StoryUIscr.instance.setUIstate(0);
    }
    public void set66()
    {
        lts.setText("text1_66");
    }
    public void set67()
    {
        lts.setText("text1_67");
    }
    // Start is called before the first frame update
    void Start()
    {
        Input.compass.enabled = true;
        Input.gyro.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void minusOne()
    {
        ost -= 1;
        // ost starts at 4, so the fourth call gets here; each later call repeats these steps and
        // saves again.
        if (ost <= 0) {
            HeroScr.instance.stopRight();
            m1.SetActive(false);
            m2.SetActive(true);
            lts.setText("text1_63");
            StoryScr.instance.save(33001);
            icon.GetComponent<BoxCollider2D>().enabled = true;
        }
    }
}
