// Stand-in for NGUI's UIButton, with this game's addition fPressedTime (Time.time of the last press or click).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	bool mIsEnabled = true;

	// Time.time of the last press or click on this button.
	public float fPressedTime;

	// Held down now: between OnPress(true) and OnPress(false).
	public bool isPressed;

	// A disabled button takes no input.
	public bool isEnabled
	{
		get { return mIsEnabled; }
		set { mIsEnabled = value; }
	}

	// Sent by NGUI's input to the pressed object.
	public void OnPress(bool isPressed)
	{
		this.isPressed = isPressed && isEnabled;
		if (this.isPressed) { fPressedTime = Time.time; }
	}

	// Sent by NGUI's input to the clicked object.
	public void OnClick()
	{
		if (isEnabled) { fPressedTime = Time.time; }
	}
}
