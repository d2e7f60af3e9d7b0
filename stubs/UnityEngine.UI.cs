// Plain stand-in for Unity's UI text (namespace UnityEngine.UI): the label the game's scripts write to.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
