// Stand-in for NGUI's UIButton, with this game's addition fPressedTime (Time.time of the last press or click).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	bool mIsEnabled = true;

	// Time.time of the last press or click on this button.
	public float fPressedTime;

	// A disabled button takes no input.
	public bool isEnabled
	{
		get { return mIsEnabled; }
		set { mIsEnabled = value; }
	}

	// Sent by NGUI's input to the pressed object.
	public void OnPress(bool isPressed)
	{
		if (isPressed && isEnabled) { fPressedTime = Time.time; }
	}

	// Sent by NGUI's input to the clicked object.
	public void OnClick()
	{
		if (isEnabled) { fPressedTime = Time.time; }
	}
}
