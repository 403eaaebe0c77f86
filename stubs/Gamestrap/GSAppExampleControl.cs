// Stand-in for Gamestrap's GSAppExampleControl: the scene's instance loads a scene by its ESceneNames name.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Gamestrap
{
    public class GSAppExampleControl : MonoBehaviour
    {
        public static GSAppExampleControl Instance;

        void Awake()
        {
            Instance = this;
        }

        public void LoadScene(ESceneNames sceneName)
        {
            SceneManager.LoadScene(sceneName.ToString());
        }
    }
}
