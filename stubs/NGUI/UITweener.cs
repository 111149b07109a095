// Stand-in for NGUI's UITweener: the base of NGUI's tweens, and its play style.
public abstract class UITweener : UnityEngine.MonoBehaviour
{
	public enum Style
	{
		Once,
	}

	public Style style = Style.Once;
	public float duration = 1f;
}
