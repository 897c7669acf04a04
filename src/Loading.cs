/*
 * On the first scene, Start calls the splash-ad routine, resets the ad counters for this session
 * to 0 and keeps the screen from sleeping. LoadingBarMoment then moves on to "MainMenu".
 */
using UnityEngine;

public class Loading : MonoBehaviour
{

    

	// Use this for initialization
	void Start () 
    {
        AddsCalling.SplasAds();
        PlayerPrefs.SetInt("LevelCB",0);
        PlayerPrefs.SetInt("CBGameOver", 0);
        PlayerPrefs.SetInt("ACGameOver", 0);

        PlayerPrefs.SetInt("AdColony", 0);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}
	
    public void LoadingBarMoment()
    {
        
        Application.LoadLevel("MainMenu");
        print("Main Menu");

        
    }
}
