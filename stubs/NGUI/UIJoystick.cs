// Stand-in for this game's UIJoystick (an NGUI add-on on-screen joystick). The game only finds and keeps these.
public class UIJoystick : UnityEngine.MonoBehaviour
{
}
