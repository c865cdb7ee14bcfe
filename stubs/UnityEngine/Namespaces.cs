// Engine stand-in (not the Unity engine): the sub-namespaces that two scripts import and use
// nothing from; each needs a type to exist.
namespace UnityEngine.SceneManagement { internal static class Marca { } }
namespace UnityEngine.UI { internal static class Marca { } }
