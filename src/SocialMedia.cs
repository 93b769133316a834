/*
 * Forwards a URL string to Application.OpenURL to open it externally.
 */
using UnityEngine;

public class SocialMedia : MonoBehaviour {

	public void GoToURL (string url) {
		Application.OpenURL(url);
	}
		
}
