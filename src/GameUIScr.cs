/*
 * In-game UI hub, shared through instance. It maps A, D and W keys to hero movement, shows the win
 * panel, the pause block and the action prompt, and loads scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameUIScr : MonoBehaviour {

    public static GameUIScr instance;

    GameObject winGO, doitGO, pauseGO;
    private Transform tr;
    private DoitMainScr dms;

    // Use this for initialization
    void Awake () {
        instance = this;
        tr = transform;

        // Requires children named exactly winGO, pause_block and doit, found once here.
        winGO = tr.Find("winGO").gameObject;
        pauseGO = tr.Find("pause_block").gameObject;
        doitGO = tr.Find("doit").gameObject;
    }
    
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        keyboardControl();
    }

    public void keyboardControl()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            HeroScr.instance.goLeft();
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            HeroScr.instance.goRight();
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            HeroScr.instance.goJump();
        }
        // Jump has no key-up call, but left and right do, so the hero can stop moving.
        if (Input.GetKeyUp(KeyCode.A))
        {
            HeroScr.instance.stopLeft();
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            HeroScr.instance.stopRight();
        }
    }
    public void showWin()
    {
        winGO.SetActive(true);
        // Invoke counts scaled time, so while paused at timeScale 0 the level change waits.
        Invoke("nextLevel", 0.5f);
    }
    public void nextLevel()
    {
        // Loads the next scene in build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void showDoit(DoitMainScr what_doit)
    {
        dms = what_doit;
        doitGO.SetActive(true);
    }
    public void hideDoit()
    {
        // dms is left set, so clkDoit after hiding still acts on the last zone shown.
        doitGO.SetActive(false);
    }
    public void clkDoit()
    {
        dms.doThis();
    }
    public void clkPause()
    {
        pauseGO.SetActive(true);
        // timeScale 0 stops all Time.deltaTime-driven motion and scaled Invoke timers.
        Time.timeScale = 0;
    }
    public void clkResume()
    {
        pauseGO.SetActive(false);
        Time.timeScale = 1;
    }
    public void clkMenu()
    {
        // timeScale is global and persists across scene loads, so it is restored before leaving.
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }
}
