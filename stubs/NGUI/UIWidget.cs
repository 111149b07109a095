// Stand-in for NGUI's UIWidget: the base of every drawn NGUI element (label, sprite, texture).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;

	public int height = 100;

	// The alpha is the alpha channel of the widget's colour.
	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}
}
