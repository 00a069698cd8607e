/*
 * Instantiates a dialog prefab, fills in its title, message and button style, then shows it. Both
 * methods append a handler that destroys the dialog to the caller's callback. Each dialog
 * therefore cleans itself up when the dialog invokes the callback, after the caller's own handler
 * has run.
 */
namespace RallaLia.DiceBreaker
{
using UnityEngine;
using Visual;

public class MessageManager : Singleton<MessageManager>
{
	[SerializeField]
	private GameObject _dialogBoxPrefab;
	[SerializeField]
	private GameObject _dialogBoxWithIconPrefab;

	public override void Awake()
	{
		base.Awake();
	}

	public void ShowDialogBox(string message, string title, DialogBox.Buttons type, System.Action<bool> callback = null)
	{
		var dialogInstance = GameObject.Instantiate(_dialogBoxPrefab);
		var dialogBox = dialogInstance.GetComponent<DialogBox>();
		dialogBox.Title = title;
		dialogBox.Message = message;
		dialogBox.Style = type;
		// If callback is null, += yields a delegate holding only the destroy lambda. Otherwise the
		// caller's handler runs first and the destroy lambda runs after it.
		callback += (bool _) => GameObject.Destroy(dialogInstance);
		dialogBox.Callback = callback;

		dialogBox.Show(null);
	}

	public void ShowDialogBoxWithIcon(string message, string title, DialogBox.Buttons type, GameObject icon, System.Action<bool> callback = null)
	{
		var dialogInstance = GameObject.Instantiate(_dialogBoxWithIconPrefab);
		var dialogBox = dialogInstance.GetComponent<DialogBoxWithIcon>();
		var iconInstance = GameObject.Instantiate(icon);
		// Passing false keeps the icon's local position, rotation and scale relative to the slot.
		iconInstance.transform.SetParent(dialogBox.IconSlot.transform, false);
		dialogBox.Title = title;
		dialogBox.Message = message;
		dialogBox.Style = type;
		callback += (bool _) => GameObject.Destroy(dialogInstance);
		dialogBox.Callback = callback;

		dialogBox.Show(null);
	}
}

}
