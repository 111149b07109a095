// Stand-in for NGUI's UISprite: a widget that shows one sprite of an atlas, optionally partly filled.
using UnityEngine;

public class UISprite : UIWidget
{
	float mFillAmount = 1f;

	public string spriteName;

	// 0 draws nothing, 1 draws the whole sprite; values outside are clamped.
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
