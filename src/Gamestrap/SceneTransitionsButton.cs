/*
 * When clicked, the attached Button loads the scene chosen in sceneName through
 * GSAppExampleControl's shared instance; Start subscribes the handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Gamestrap
{
	[RequireComponent (typeof (Button))]
	public class SceneTransitionsButton : MonoBehaviour
	{

		public ESceneNames sceneName;

		// Use this for initialization
		void Start ()
		{
			this.GetComponent<Button>().onClick.AddListener(ButtonClick);
		}

		private void ButtonClick ()
		{
			GSAppExampleControl.Instance.LoadScene(sceneName);
		}

	}
}
