using UnityEngine;

/// <summary>
/// The message dialog of the quest screens; it works as CSPopUpUI and has its own Instance.
/// </summary>
public class CSQuestPopUpUI : CSPopUpUI {

	public static new CSQuestPopUpUI Instance;

	protected override void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
	}

	public void Show(string titleText, string bodyText, GameObject target, string onShowMethod, string onHideMethod)
	{
		Show(titleText, bodyText, false, target, onShowMethod, onHideMethod);
	}
}
