// Stand-in for the Unity engine (UnityEngine): Animation (a legacy animation component) and
// Animator, which keeps the state it was told to play.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public string strState = string.Empty;

        public void Play(string stateName)
        {
            strState = stateName;
        }
    }
}
