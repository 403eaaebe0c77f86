/*
 * Shows a text popup that hides itself once _lifeTime seconds have passed since it was enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupMessage : MonoBehaviour {
    public GameObject _textObj;
    public float _lifeTime = 2f;
    float _startTime;

    void OnEnable()
    {
        _startTime = Time.time;
    }

    private void Update()
    {
        if( ( Time.time - _startTime ) > _lifeTime )
        {
            gameObject.SetActive( false );
        }
    }

    public void Set( string txt)
    {
        // While a popup is showing, it keeps its text and new messages are dropped until it hides.
        if( gameObject.activeSelf )
        {
            return;
        }

        // Moving to the last sibling draws it above the other UI under the same parent.
        transform.SetAsLastSibling();
        _textObj.GetComponent<Text>().text = txt;
        gameObject.SetActive( true );
    }
}
