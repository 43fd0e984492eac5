using UnityEngine;

/// <summary>
/// Message dialog with a title, a body and one button. The scene builds it active; Awake
/// registers it and hides it until Show.
/// </summary>
public class CSPopUpUI : MonoBehaviour {

	public static CSPopUpUI Instance;

	public UILabel titleLbl;
	public UILabel bodyLbl;

	GameObject target_;
	string onHideMethod_;

	protected virtual void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the dialog. With a target, onShowMethod is sent to it now and onHideMethod when the
	/// button closes the dialog; either name may be null. The bool is unused: every caller passes
	/// false.
	/// </summary>
	public void Show(string titleText, string bodyText, bool unused, GameObject target, string onShowMethod, string onHideMethod)
	{
		titleLbl.text = titleText;
		bodyLbl.text = bodyText;
		target_ = target;
		onHideMethod_ = onHideMethod;

		gameObject.SetActive(true);
		CSNavigation.Instance.Push(gameObject);

		if (target_ && onShowMethod != null)
			target_.SendMessage(onShowMethod);
	}

	/// <summary>
	/// The back key closes the dialog while it is the top screen. This runs after every Update, so
	/// the screen that the hide callback turns back on does not take the same key press.
	/// </summary>
	void LateUpdate()
	{
		if (Input.GetKeyDown("escape") && CSNavigation.Instance.Top == gameObject)
			OkClicked();
	}

	/// <summary>
	/// The dialog's button.
	/// </summary>
	public void OkClicked()
	{
		gameObject.SetActive(false);
		CSNavigation.Instance.Pop(gameObject);

		if (target_ && onHideMethod_ != null)
			target_.SendMessage(onHideMethod_);
		target_ = null;
	}
}
