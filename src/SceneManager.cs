/*
 * Loads scenes by build index; PlayMiniGame loads build index 1.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {

    public void LoadScene (int number) {
        Application.LoadLevel(number);
    }


	public void PlayMiniGame () { 
		LoadScene(1);
	}

}
