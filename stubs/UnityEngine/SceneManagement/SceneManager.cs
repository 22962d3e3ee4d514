// Stand-in for the Unity engine: the SceneManagement namespace (the scripts only import it).
namespace UnityEngine.SceneManagement
{
}
