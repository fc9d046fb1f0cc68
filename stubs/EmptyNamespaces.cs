// Stand-in for namespaces that files in src/ import and use nothing of: DOTween (DG.Tweening),
// Exploder (Exploder.Utils), Yarn Spinner (Yarn.Unity) and some UnityEngine ones.
// C# knows a namespace only once it declares a type, so an empty block would not let those usings
// resolve: each holds one internal empty marker class.
namespace DG.Tweening
{
    internal class NamespaceMarker { }
}

namespace Exploder.Utils
{
    internal class NamespaceMarker { }
}

namespace Yarn.Unity
{
    internal class NamespaceMarker { }
}

namespace UnityEngine.UI
{
    internal class NamespaceMarker { }
}

namespace UnityEngine.SocialPlatforms
{
    internal class NamespaceMarker { }
}

namespace UnityEngine.PlayerLoop
{
    internal class NamespaceMarker { }
}

namespace UnityEngine.Android
{
    internal class NamespaceMarker { }
}

namespace UnityEngine.WSA
{
    internal class NamespaceMarker { }
}

namespace UnityEngine.Assertions
{
    internal class NamespaceMarker { }
}

namespace UnityEngine.Assertions.Must
{
    internal class NamespaceMarker { }
}
