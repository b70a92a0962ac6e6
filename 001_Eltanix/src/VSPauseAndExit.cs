using UnityEngine;
using ElvaLia;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Eltanix
{
    /// <summary>
    /// VS pause and exit.
    /// </summary>
	public class VSPauseAndExit : MonoBehaviour {
		/// <summary>
		/// The pause container.
		/// </summary>
		public GameObject PauseContainer;
		/// <summary>
		/// The continue button.
		/// </summary>
		public Button ContinueButton;
		/// <summary>
		/// The exit button.
		/// </summary>
		public Button ExitButton;

        /// <summary>
        /// Pauses the game.
        /// </summary>
		public void PauseGame()
		{
			// Shows this object as the pause panel before the game manager is paused.
			gameObject.SetActive(true);
            Singleton<GameManager>.Instance.PauseGame(true);
		}
        /// <summary>
        /// Exits the game.
        /// </summary>
        public void ExitGame()
        {
            // The scene is looked up by name, so it must be listed in Build Settings or the load
            // fails.
            gameObject.SetActive(false);
            // Load next scene.
            SceneManager.LoadScene("SelectHUDScene");
        }
        /// <summary>
        /// Continues the game.
        /// </summary>
        public void ContinueGame()
        {
            // Mirrors PauseGame: hides the panel, then passes false to resume.
            gameObject.SetActive(false);
            Singleton<GameManager>.Instance.PauseGame(false);
        }
	}
}
