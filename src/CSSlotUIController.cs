/*
 * Singleton that owns the slot machine's lifetime. It instantiates the slot machine prefab under
 * itself, hides the table camera, registers the instance with navigation and switches the music,
 * and CloseSlotMachine reverses each step. While a machine is open, it also spawns the pay table
 * and shows the buy-bucks screen, handing each the CSSlotUI found inside the live instance. Those
 * calls therefore need OpenSlotMachine to have run first.
 */
using UnityEngine;

public class CSSlotUIController : MonoBehaviour {

	public static CSSlotUIController Instance;
	
	//variables needed in inspector
	public CSGameManager game_manager_ref;
	public CSHudUI hudController;
	public Camera uiCamera_;
	
	public GameObject payTableParent;
	
	public GameObject slotMachinePrefab;
	private GameObject wholeSlotMachine;
	
	public GameObject menuUI;
	public GameObject outOfBucksUI;
	public GameObject payTablePrefab;
	private GameObject payTableUI;
	
	void Awake(){
		Instance = this;
	}
	
	public void OpenSlotMachine() {
		CSHudUI.TableCamera.enabled = false;
		wholeSlotMachine = Instantiate(slotMachinePrefab);
		wholeSlotMachine.transform.parent = gameObject.transform;
		// Scale and position are reset after parenting, so the prefab sits at the parent's origin
		// at unit scale.
		wholeSlotMachine.transform.localScale = new Vector3(1f,1f,1f);
		wholeSlotMachine.transform.localPosition = new Vector3(0f, 0f, 0f);
		CSNavigation.Instance.Push(wholeSlotMachine);
		CSSoundManager.Instance.UpdateMusic(MusicType.BG_MUSIC_SLOT);
	}
	
	public void CloseSlotMachine(bool openMenu) {
		CSNavigation.Instance.Pop(wholeSlotMachine);
		Destroy(wholeSlotMachine);
		CSHudUI.TableCamera.enabled = true;
		CSSoundManager.Instance.UpdateMusic(MusicType.BG_MUSIC_GAME);
		Resources.UnloadUnusedAssets();
		
		// Passing false closes the machine without bringing the menu back.
		if(openMenu) {
			menuUI.SetActive(true);
			CSNavigation.Instance.Push(menuUI);
		}
	}
	
	public void ShowBuyBucks() {
		outOfBucksUI.SetActive(true);
		CSSlotUI slotUI = wholeSlotMachine.GetComponentInChildren<CSSlotUI>();
		outOfBucksUI.GetComponent<CSBuyBucksUI>().SetHudRef(hudController, slotUI);
	}
	
	public void ShowPayTable() {
		payTableUI = Instantiate(payTablePrefab);
		payTableUI.transform.parent = payTableParent.transform;
		payTableUI.transform.localScale = new Vector3(1f,1f,1f);
		payTableUI.transform.localPosition = new Vector3(0f, 0f, 0f);
		
		CSSlotUI slotUI = wholeSlotMachine.GetComponentInChildren<CSSlotUI>();
		payTableUI.GetComponent<CSPaytableUI>().SetSlotRef(slotUI);
	}
}
