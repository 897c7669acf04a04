/*
 * Sets up the enemies at scene start from the saved level number. For each level from 1 to 20 it
 * does four things: sets a life value on the linked Controler, turns on some of this object's
 * children, stores that child count in the static Actions.deadCounter, and writes the same life
 * value to the saved "Life" key. Levels come in tiers of five: levels 1–5 enable one child, 6–10
 * two, 11–15 three and 16–20 four, and each level has its own life value within its tier. Any
 * saved level outside 1 to 20 leaves every child, counter and life value as it was.
 */
using UnityEngine;

/// <summary>
/// Needs at least four child transforms, in order, because levels 16 to 20 enable children 0
/// through 3 by index; with fewer children, GetChild throws for those levels.
/// </summary>
public class EnemyControl : MonoBehaviour {

    public GameObject police;

    /// <summary>
    /// Every level branch in Start writes to this, so it must be assigned in the Inspector before
    /// the scene starts.
    /// </summary>
    public Controler policeControler;



    void Awake()
    {

    }

    // Use this for initialization
    void Start ()
    {

        // Each branch reads "LevelCondition" from PlayerPrefs again. A missing key reads as 0,
        // which matches no branch, so nothing is set up. Example: level 7 sets life to 30, enables
        // children 0 and 1, and sets deadCounter to 2.
        if (PlayerPrefs.GetInt("LevelCondition") == 1)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            // The in-memory life and the saved "Life" key get the same number in every branch, so
            // the two always start equal.
            policeControler.life = 15;
            // Only the children a branch names change state; children past the tier's count keep
            // whatever active state the scene gave them.
            transform.GetChild(0).gameObject.SetActive(true);

            // In every branch, deadCounter equals the number of children enabled in that branch (1
            // here).
            Actions.deadCounter = 1;
            PlayerPrefs.SetInt("Life", 15);
        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 2)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 13;
            transform.GetChild(0).gameObject.SetActive(true);

            Actions.deadCounter = 1;
            PlayerPrefs.SetInt("Life", 13);

        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 3)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 10;
            transform.GetChild(0).gameObject.SetActive(true);

            Actions.deadCounter = 1;
            PlayerPrefs.SetInt("Life", 10);

        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 4)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 10;
            transform.GetChild(0).gameObject.SetActive(true);
            Actions.deadCounter = 1;
            PlayerPrefs.SetInt("Life", 10);

        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 5)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 10;
            transform.GetChild(0).gameObject.SetActive(true);
            Actions.deadCounter = 1;
            PlayerPrefs.SetInt("Life", 10);

        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 6)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            // The second tier starts here: life 30 is twice the level-1 value of 15, and a second
            // child is enabled.
            policeControler.life = 30;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            // The counter rises to 2 to match children 0 and 1.
            Actions.deadCounter = 2;
            PlayerPrefs.SetInt("Life", 30);

        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 7)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 30;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            Actions.deadCounter = 2;
            PlayerPrefs.SetInt("Life", 30);

        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 8)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 25;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            Actions.deadCounter = 2;
            PlayerPrefs.SetInt("Life", 25);

        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 9)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 25;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            Actions.deadCounter = 2;
            PlayerPrefs.SetInt("Life", 25);

        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 10)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 20;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            Actions.deadCounter = 2;
            PlayerPrefs.SetInt("Life", 20);
        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 11)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            // The third tier starts here: life 45 is three times the level-1 value, with three
            // children enabled and a counter of 3.
            policeControler.life = 45;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            Actions.deadCounter = 3;
            PlayerPrefs.SetInt("Life", 45);
        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 12)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 45;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            Actions.deadCounter = 3;
            PlayerPrefs.SetInt("Life", 45);
        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 13)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 40;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            Actions.deadCounter = 3;
            PlayerPrefs.SetInt("Life", 40);
        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 14)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 40;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            Actions.deadCounter = 3;
            PlayerPrefs.SetInt("Life", 40);
        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 15)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 40;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            Actions.deadCounter = 3;
            PlayerPrefs.SetInt("Life", 40);
        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 16)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            // The fourth tier starts here: life 60, all four children 0–3 enabled, and a counter
            // of 4.
            policeControler.life = 60;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            Actions.deadCounter = 4;
            PlayerPrefs.SetInt("Life", 60);
        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 17)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 60;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            Actions.deadCounter = 4;
            PlayerPrefs.SetInt("Life", 60);
        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 18)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 55;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            Actions.deadCounter = 4;
            PlayerPrefs.SetInt("Life", 55);
        }

        else  if (PlayerPrefs.GetInt("LevelCondition") == 19)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            policeControler.life = 50;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            Actions.deadCounter = 4;
            PlayerPrefs.SetInt("Life", 50);
        }

        else if (PlayerPrefs.GetInt("LevelCondition") == 20)
        {
            print("Level " + PlayerPrefs.GetInt("LevelCondition"));
            // Level 20 is the highest level handled and gets 40, the lowest life in its tier.
            // Within each tier, the life value never rises from one level to the next (for example
            // 60, 60, 55, 50, 40).
            policeControler.life = 40;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            Actions.deadCounter = 4;
            PlayerPrefs.SetInt("Life", 40);
        }



    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
