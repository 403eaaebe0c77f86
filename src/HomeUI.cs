/*
 * On scene start, sets the global event flag and shows the event popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HomeUI : MonoBehaviour
{
    public GameObject EventPopup;
    
    void Start()
    {
        GameData.EventFlag = true;

        EventPopup.SetActive(true);
    }
}
