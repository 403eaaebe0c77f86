/*
 * Button handlers that switch scenes; the two async loaders first record the chosen mode in
 * PlayerPrefs under Mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//load level
public class SceneLoader : MonoBehaviour
{
    public void AsyncLoadLevel()
    {
        // The Level mode leads to the Lobby scene, not to a scene of its own name.
        PlayerPrefs.SetString("Mode", "Level");
        SceneManager.LoadSceneAsync("Lobby");
    }
    public void AsyncLoadCustom()
    {
        PlayerPrefs.SetString("Mode", "Custom");
        SceneManager.LoadSceneAsync("Custom");
    }

    //load Stat
    public void LoadStat()
    {
        SceneManager.LoadScene("Stat");
    }
    //load CombatDeck
    public void LoadCombatDeck()
    {
        SceneManager.LoadScene("CombatDeck");
    }
}
