/*
 * Runs the main menu. Start applies the saved "Sound" setting to the global AudioListener and to
 * the sound and mute icons. Update opens the quit prompt when Escape (the Android back key) is
 * pressed. The button handlers toggle sound, choose the control scheme saved under "CarControl",
 * open and close settings, or start play by loading "Vehicle Selection" after three seconds.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public GameObject ads;
    public GameObject sou,mut,loading,steering,tilt,button,quit;

    void Awake()
    {

    }

	void Start () 
    {

        // Sound 0 means on, so a missing key (read as 0) starts with sound on.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {

            sou.gameObject.SetActive(true);

            AudioListener.pause = false;
            AudioListener.volume = 1;
        }

        else
        {

            mut.gameObject.SetActive(true);
            AudioListener.pause = true;
            AudioListener.volume = 0;
        }


	}
	
	// Update is called once per frame
	void Update () 
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            quit.SetActive(true);
        }
   
	}

    public void Play()
    {
        // When ACU is 0, the ads object is shown instead of an interstitial. GameOver cycles the
        // same key, so the interstitial runs here only when ACU is not 0.
        if (PlayerPrefs.GetInt("ACU") == 0)
        {

            ads.SetActive(true);
            PlayerPrefs.SetInt("ACU", 1);

        }
        else
        {
            AdMediator.showInterstitial();
            loading.SetActive(true);
        }

        loading.SetActive(true);
        Invoke("Delay", 3f);
    }


    public void MoreGames()
    {

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Publisher");

    }

       

    /// <summary>
    /// Toggles between 0 (on) and 1 (muted), and pauses the listener and zeroes the volume together
    /// so the two stay in step.
    /// </summary>
    public void Sound()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);

            sou.SetActive(false);

            mut.SetActive(true);

          
           
            AudioListener.pause = true;
            AudioListener.volume = 0;
        }

        else
        {
            PlayerPrefs.SetInt("Sound", 0); 

            sou.SetActive(true);

            mut.SetActive(false);
            AudioListener.pause = false;
            AudioListener.volume = 1;

            
        }

    }

    public void Setting()
    {
        // Setting shows child 2 of this object, and SettingClose hides it again.
        transform.GetChild(2).gameObject.SetActive(true);
    }

    public void SettingClose()
    {
        transform.GetChild(2).gameObject.SetActive(false);
    }

   

    public void Steering()
    {
        // CarControl values are 0 for steering, 1 for tilt and 2 for buttons; only the matching
        // indicator stays active.
        PlayerPrefs.SetInt("CarControl",0);
        steering.SetActive(true);
        tilt.SetActive(false);
        button.SetActive(false);
    }

    public void Telt()
    {
        PlayerPrefs.SetInt("CarControl",1);
        steering.SetActive(false);
        tilt.SetActive(true);
        button.SetActive(false);
    }

    public void ButtonContol()
    {
        PlayerPrefs.SetInt("CarControl", 2);
        steering.SetActive(false);
        tilt.SetActive(false);
        button.SetActive(true);
    }

    public void Yes()
    {
        Application.Quit();
    }

    public void No()
    {
        quit.SetActive(false);
        
    }

    public void Delay()
    {
        Application.LoadLevel("Vehicle Selection");
    }
}
