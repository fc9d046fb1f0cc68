// Stand-in for TextMeshPro (namespace TMPro), Unity's text package, which no registry here serves.
// It holds the text the game's scripts set; enabled comes from the engine stand-in's Behaviour.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
