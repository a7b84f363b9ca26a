// Stand-in for Unity's UI parts (UnityEngine.UI) and scene management namespace that the game's
// scripts name: state only, no drawing.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class InputField : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts only import this namespace; they call nothing in it.
    public static class SceneManager
    {
    }
}
