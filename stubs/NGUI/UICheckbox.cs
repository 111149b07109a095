// Stand-in for NGUI 2.x's UICheckbox: an on/off toggle whose check sprite is shown while checked.
public class UICheckbox : UnityEngine.MonoBehaviour
{
	bool mChecked;

	public UISprite checkSprite;

	// Time the check sprite takes to fade in or out.
	public float duration = 0.15f;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			mChecked = value;
			if (checkSprite != null) { checkSprite.alpha = value ? 1f : 0f; }
		}
	}

	// Sent by NGUI's input to the clicked object: a click toggles the box.
	public void OnClick()
	{
		isChecked = !isChecked;
	}
}
