// Stand-in for this game's UIReuseScrollView (an NGUI add-on scroll view that reuses its cells).
// The game only finds and keeps these.
public class UIReuseScrollView : UnityEngine.MonoBehaviour
{
}
