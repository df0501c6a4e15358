// Stand-in for the Unity engine (not Unity): scene loading. A host builds the loaded scene's objects.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene active;

        // Unloads the current scene's objects; sceneName becomes the active scene.
        public static void LoadScene(string sceneName)
        {
            // Unlike Unity, the switch happens at once, not next frame.
            Object.scene.Clear();
            active = new Scene { name = sceneName };
        }

        public static Scene GetActiveScene() => active;
    }
}
