/*
 * Cycles an Image through a list of flag sprites and reports the chosen index through a
 * serializable UnityEvent<int>, both on Init and on each left or right click.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Events;

[System.Serializable]
public class FlagOnClickEvent : UnityEvent<int>
{ //버튼 == UI.Button.ButtonClickEvent

}

public class FlagControl : MonoBehaviour
{
    public Sprite[] _flags;

    int _cur;

    Image _image;

    public FlagOnClickEvent _onValueChanged;

    void Awake()
    {
        _cur = 0;
        _image = GetComponent<Image>();
    }

    /// <summary>
    /// Raises _onValueChanged too, so listeners see the initial selection the same way they see
    /// clicks.
    /// </summary>
    public void Init( int cur )
    {
        _cur = cur;
        _image.sprite = _flags[_cur];

        _onValueChanged.Invoke( _cur );
    }

    /// <summary>
    /// 이미지 클릭
    /// </summary>
    /// <param name="left">true : 이전, false : 다음</param>
    public void OnClicked( bool left )
    {
        // Indices wrap around: with 3 flags, going left from 0 gives 2 and going right from 2
        // gives 0.
        if( left )
        {
            _cur--;
            if(_cur < 0) {
                _cur = _flags.Length - 1;
            }
        }
        else
        {
            _cur++;
            if( _cur >= _flags.Length )
            {
                _cur = 0;
            }
        }
        _image.sprite = _flags[_cur];

        _onValueChanged.Invoke( _cur );
    }

    public int Selected
    {
        get
        {
            return _cur;
        }
    }
}
