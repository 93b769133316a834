/*
 * Caches the shared GameData and its pet in Awake for other scripts, and exposes an app quit
 * action.
 */
using UnityEngine;

public class MainGameManager : MonoBehaviour {

    [HideInInspector]
    public GameData gameData;

    [HideInInspector]
    public Pet pet;

    public bool isInitialize;


    void Awake () {
        gameData = GameData.instance;
        pet = gameData.pet;
    }


    public void QuitGame()
    {
        Application.Quit();
    }
}
