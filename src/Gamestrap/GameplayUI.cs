/*
 * Exposes a pause flag whose setter also sets the pause panel's Animator "Visible" bool, so
 * assigning Pause shows or hides that panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
	public class GameplayUI : MonoBehaviour
	{
		public GameObject pausePanel;
		private bool pause;

		public bool Pause {
			set {
				pause = value;
				if(pause)
					pausePanel.GetComponent<Animator>().SetBool("Visible",true);
				else
					pausePanel.GetComponent<Animator>().SetBool("Visible",false);
			}

			get {
				return pause;
			}
		}
	}
}
