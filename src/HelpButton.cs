/*
 * Shows the assigned help canvas when the button is clicked.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour {
    public GameObject _helpCanvas;

    public void OnClick()
    {
        _helpCanvas.SetActive(true);
    }

}
