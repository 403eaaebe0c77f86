// Stand-in for Ricimi's PopupOpener: OpenPopup puts a copy of popupPrefab under the scene's "Canvas".
namespace Ricimi
{
    public class PopupOpener : UnityEngine.MonoBehaviour
    {
        public UnityEngine.GameObject popupPrefab;

        public virtual void OpenPopup()
        {
            Instantiate(popupPrefab, UnityEngine.GameObject.Find("Canvas").transform);
        }
    }
}
