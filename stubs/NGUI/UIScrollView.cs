// Stand-in for NGUI's UIScrollView: a draggable, clipped area. The game only finds and keeps these.
public class UIScrollView : UnityEngine.MonoBehaviour
{
}
