/*
 * Works as one of a group of sibling buttons that each hold a control type. The button for the
 * type in GameManager's options is disabled and the others are enabled. A click re-enables every
 * sibling, disables itself and switches GameManager to its own type.
 */
using UnityEngine;

public class SelectVehicleControlTypeButton : MonoBehaviour {

	[SerializeField]
	private ControlType control;

	private SelectVehicleControlTypeButton[] buttons;
	private UIButton button;

	void Awake() {
		button = GetComponent<UIButton> ();
		// The result includes this button itself, since the search covers the parent and all of
		// its children.
		buttons = transform.parent.GetComponentsInChildren<SelectVehicleControlTypeButton> ();
	}

	void OnEnable() {
		if (GameManager.Instance.options.ctrlType == control) {
			Enable(false);
		} else {
			Enable(true);
		}
	}

	void OnClick() {
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].Enable(true);
		}

		Enable (false);

		GameManager.Instance.ChangeControlType (control);
	}

	private void Enable(bool _enable) {
		button.isEnabled = _enable;
	}
}
