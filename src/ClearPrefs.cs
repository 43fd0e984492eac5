/*
 * Logs an XP table once on start for levels 1 to 299, where each level's threshold is derived from
 * the previous one.
 */
using UnityEngine;

public class ClearPrefs : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Levels();
	}

    void Levels()
    {
        print("Start");
        int xpPerLevel = 40; // XP needed to reach level 2 

        print("Level :1  ''''''  XP:" + xpPerLevel);
        for (int i = 2; i < 300; i++)
        {
            float levelUpRequirementIncreament = (i % 4 == 0) ? 2f : 3.95f;
            // Integer division truncates: at i = 2, 40 + 40/2 + (int)7.9 gives 67, which is
            // printed as level 2.
            xpPerLevel = xpPerLevel + ((xpPerLevel / i) + (int)(levelUpRequirementIncreament * i));
            print("Level :" + i + "  ''''''  XP:" + xpPerLevel);
        }
    }
}
