// Stand-in for NGUI's UIButtonMessage: on its trigger it sends functionName to the target object
// (its own object when target is null), passing its own GameObject as the argument.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	// NGUI's input sends these to the object under the pointer. A disabled component, or one whose
	// object has a UIButton that is not enabled, takes no input.
	public void OnPress(bool isPressed)
	{
		if (!TakesInput()) { return; }
		if (isPressed) { StampButton(); }
		if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) { Send(); }
	}

	public void OnClick()
	{
		if (!TakesInput()) { return; }
		StampButton();
		if (trigger == Trigger.OnClick) { Send(); }
	}

	bool TakesInput()
	{
		if (!enabled) { return false; }
		UIButton pButton = (UIButton)GetComponent(typeof(UIButton));
		return pButton == null || pButton.isEnabled;
	}

	void StampButton()
	{
		UIButton pButton = (UIButton)GetComponent(typeof(UIButton));
		if (pButton != null) { pButton.fPressedTime = Time.time; }
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) { return; }

		GameObject goTarget = (target != null) ? target : gameObject;

		if (includeChildren)
		{
			Transform[] aTransform = goTarget.GetComponentsInChildren<Transform>();
			for (int i = 0; i < aTransform.Length; i++)
			{
				aTransform[i].gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			goTarget.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
