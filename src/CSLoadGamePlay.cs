/*
 * Loading screen: keeps the device awake, shows one random tip, then loads the scene named in
 * gameScene after 0.2 seconds.
 */
using UnityEngine;

public class CSLoadGamePlay : MonoBehaviour
{
	public string gameScene;
	public UILabel tipText;

	private string[] tips = 
	{
		 "Coin earning option is only available when you can't get free coins through videos.",
		 "Fort walls are automatically activated on every level up.",
		 "Collecting back multiple coins at once increases the chances of special coins.",
		 "Use fort walls in combination with other table powers for maximum results.",
		 "Upgrade special coins to increase their collection rewards.",
		 "You can sell prizes for more coins and bucks.",
		 "Level up to increase coin regen limit.",
		 "Coin regen rates can be increased from \"Special Upgrades\" tab in upgrades menu.",
		 "Upgrade \"Gift Regen\" to increase gifts spawning rate on the table.",
		 "Upgrade \"Special Coin Regen\" to spawn special coins faster on the dozer table.",
		 "Dozer table has the magical power of mutating gold coin into special coin. More the golden coins on the table higher the chances.",
		 "Levelling up spawns rare special coins on the dozer table.",
		 "Use fort walls to save special items dropping off, the edges of the dozer table.",
		 "Level up to unlock more table powers.", 
		 "Special characters on welcome screen are tappable.",
		 "Playing game for longer sessions may award you event items."
	};
	// Use this for initialization
	void Start ()
	{
		// Screen.sleepTimeout is a global setting, so NeverSleep stays in effect after the scene
		// changes.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// The int overload of Random.Range excludes its upper bound, so any index from 0 to
		// tips.Length - 1 can be picked.
		tipText.text = tips[Random.Range(0, tips.Length)];
		// Invoke looks the method up by name, so LoadGameScene must keep that name.
		Invoke ("LoadGameScene", 0.2f);
	}

	public void LoadGameScene()
	{
		Application.LoadLevel(gameScene);
	}
}
