/*
 * Button for one level: a click loads the scene at sceneIndex, a build index that other code sets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace GUI
{
	public class lvlButton : MonoBehaviour 
	{
		
		public Image[] starImages;
		public Image lockedImage;
		/// <summary>
		/// Internal, so only code in the same assembly can set it; left unset, it is 0.
		/// </summary>
		internal int sceneIndex;

		public void LoadLevel ()
		{
			SceneManager.LoadScene(sceneIndex);
		}
	}
}
