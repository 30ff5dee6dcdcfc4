// A stand-in for the Unity engine: the game imports this namespace but loads no scenes; the one
// scene is built by the host.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
