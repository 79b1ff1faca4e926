// Stand-ins for the engine's scripting runtime (UnityScript's Array), its UI Text, and the
// namespaces the scripts name with nothing used from them.
using System.Collections;

namespace UnityScript.Lang
{
    /// <summary>UnityScript's growable array; one collection given to the constructor is spread into it.</summary>
    public class Array : ArrayList
    {
        public Array() { }
        public Array(params object[] items)
        {
            if (items.Length == 1 && items[0] is IEnumerable e && !(items[0] is string)) foreach (var x in e) Add(x);
            else AddRange(items);
        }
        public void Push(object item) => Add(item);
    }
}

namespace UnityEngine.UI
{
    public class Text : UnityEngine.Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement { internal static class Named { } }
namespace UnityEngine.SocialPlatforms { internal static class Named { } }
