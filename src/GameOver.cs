/*
 * Runs the end-of-level screen. Start shows an interstitial ad and moves the "ACU" counter one
 * step through 0, 1, 2. Then, based on the saved "Condition", it shows either the win panel with a
 * star display or the lose panel with a sound. The button handlers leave the scene: MainMenu loads
 * the menu at once, while Restart and Next show the loading panel and load "Level1" after a
 * three-second Invoke. Next also advances the saved level first. The rating buttons open an
 * external page, play the "Rate Us Go" animation and mark rating as done.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

    public GameObject loading, rateUs;

    /// <summary>
    /// MainMenu, Restart and Next each hide this object's first child, if it has one, before
    /// leaving the scene.
    /// </summary>
    public GameObject adCamera;


    public AudioClip gameLoseSound;

    /// <summary>
    /// Filled from this object in Start, so the object needs an AudioSource for the lose sound to
    /// play.
    /// </summary>
    AudioSource aud;


    void Awake()
    {

    }
    // Use this for initialization
    void Start () 
    {
        AdMediator.showInterstitial();

        // Cycles "ACU" 0→1→2→0 once per game-over; any other stored value is left as it is.
        if (PlayerPrefs.GetInt("ACU") == 0)
        {

            PlayerPrefs.SetInt("ACU", 1);
        }
        else if (PlayerPrefs.GetInt("ACU") == 1)
        {
            PlayerPrefs.SetInt("ACU", 2);
        }
        else if (PlayerPrefs.GetInt("ACU") == 2)
        {
            PlayerPrefs.SetInt("ACU", 0);
        }


        aud = GetComponent<AudioSource>();
        // Child 5 of the first panel is hidden only on level 20, which is also the level Next
        // stops advancing at.
        if (PlayerPrefs.GetInt("LevelCondition") == 20)
        {
            transform.GetChild(0).transform.GetChild(0).transform.GetChild(5).gameObject.SetActive(false);
            
        }

        else
        {
            transform.GetChild(0).transform.GetChild(0).transform.GetChild(5).gameObject.SetActive(true);

        }


        Debug.Log(PlayerPrefs.GetInt("LevelCondition") +" "+"This is the LevelCondition in gameover");
        Debug.Log(PlayerPrefs.GetInt("UnlockedLevel")+" "+"This is the UnlockedLevel in gameover");
        // Condition 1 shows the win panel and Condition 2 (below) the lose panel; any other value
        // shows neither.
        if (PlayerPrefs.GetInt("Condition") == 1)
        {

            // The rating prompt comes back on every win until a rating button stores RateUs = 1;
            // Cross only hides it.
            if (PlayerPrefs.GetInt("RateUs") == 0)
            {
                rateUs.SetActive(true);

            }

            transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);

            // StarCondition 1, 2 or 3 enables star child 0, 1 or 2; any other value enables none.
            if(PlayerPrefs.GetInt("StarCondition") == 1)
            {
                transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            }

            if (PlayerPrefs.GetInt("StarCondition") == 2)
            {
                transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
            }


            else if (PlayerPrefs.GetInt("StarCondition") == 3)
            {
                transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject.SetActive(true);
            }

            // Counts wins and resets to 0 on the third, so the stored value cycles 1, 2, 0.
            PlayerPrefs.SetInt("CBGameOver", PlayerPrefs.GetInt("CBGameOver") + 1);

            if (PlayerPrefs.GetInt("CBGameOver") == 3)
            {


                PlayerPrefs.SetInt("CBGameOver", 0);
            }


            else if (PlayerPrefs.GetInt("AdColony") == 1)
            {
            }

           

        }

        if (PlayerPrefs.GetInt("Condition") == 2)
        {
            transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
            aud.PlayOneShot(gameLoseSound);
            PlayerPrefs.SetInt("ACGameOver", PlayerPrefs.GetInt("ACGameOver") + 1);

            if (PlayerPrefs.GetInt("ACGameOver") == 3)
            {


                PlayerPrefs.SetInt("ACGameOver", 0);
            }
            else
            {

            }
        }


    }

    public void MainMenu()
    {
        // Checking childCount first stops GetChild(0) from throwing when the ad camera has no
        // children.
        if(adCamera.transform.childCount != 0)
       adCamera.transform.GetChild(0).gameObject.SetActive(false);
        loading.SetActive(true);
        Application.LoadLevel("MainMenu");

       
    }

    public void Restart()
    {
        loading.SetActive(true);

        if (adCamera.transform.childCount != 0)
            adCamera.transform.GetChild(0).gameObject.SetActive(false);

        // Waits three seconds, then Delay loads "Level1", the same scene Next loads.
        Invoke("Delay",3f);
    }

    public void Next()
    {
        if(PlayerPrefs.GetInt("AdColony")==0)
        {
            PlayerPrefs.SetInt("AdColony", 1);
        }

        if (adCamera.transform.childCount != 0)
        adCamera.transform.GetChild(0).gameObject.SetActive(false);

        loading.SetActive(true);

        

        // If the player is on the highest unlocked level, both values go up by one unless they are
        // already at 20; replaying an earlier level only advances LevelCondition. Example: 5 and 5
        // become 6 and 6, while 3 and 5 become 4 and 5.
        if (PlayerPrefs.GetInt("LevelCondition") == PlayerPrefs.GetInt("UnlockedLevel"))
        {
            if (PlayerPrefs.GetInt("UnlockedLevel") < 20)
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
                PlayerPrefs.SetInt("LevelCondition", PlayerPrefs.GetInt("LevelCondition") + 1);
            }
        }

        else if (PlayerPrefs.GetInt("LevelCondition") < PlayerPrefs.GetInt("UnlockedLevel"))
        {
            PlayerPrefs.SetInt("LevelCondition", PlayerPrefs.GetInt("LevelCondition") + 1);
        }

        // These checks run in order, so above 15 the car ends as 3, from 11 to 15 as 2, and at 10
        // or below SelectedCar is not touched.
        if (PlayerPrefs.GetInt("UnlockedLevel") > 10)
        {
            PlayerPrefs.SetInt("SelectedCar",2);
        }

        if (PlayerPrefs.GetInt("UnlockedLevel") > 15)
        {
            PlayerPrefs.SetInt("SelectedCar",3);
        }


        Debug.Log(PlayerPrefs.GetInt("LevelCondition") + " " + "This is the Next in gameover");

        Invoke("Delay", 3f);
    }

    public void Facebook()
    {

        Application.OpenURL("https://www.facebook.com/examplepublisherpage");
        rateUs.GetComponent<Animation>().CrossFade("Rate Us Go");
        PlayerPrefs.SetInt("RateUs", 1);
    }


    public void GooglePlay()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.JailAttack.PrisonEscape");
        rateUs.GetComponent<Animation>().CrossFade("Rate Us Go");
        PlayerPrefs.SetInt("RateUs", 1);
    }

    public void Cross()
    {
        rateUs.GetComponent<Animation>().CrossFade("Rate Us Go");
    }

    void Delay()
    {
        Application.LoadLevel("Level1");
    }
}
