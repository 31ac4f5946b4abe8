using UnityEngine;
using UnityEngine.SceneManagement;

public class GameScr : MonoBehaviour {

    public static GameScr instance;
	// Use this for initialization
	void Awake () {
        instance = this;
        // The build index is stored as the current level.
        MyConst.nowLevel = SceneManager.GetActiveScene().buildIndex;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void heroDie()
    {
        
    }

    /// <summary>
    /// Places the hero at the street area and fixes the camera there in state 0.
    /// </summary>
    public void moveToSreet(float hero_x = -5, float hero_y = 39.15f)
    {
        HeroScr.instance.setPlace(hero_x, hero_y);
        CameraFollowScr.instance.setPlace(0, 40, 0);
    }

    public void win()
    {
        GameUIScr.instance.showWin();
    }
}
