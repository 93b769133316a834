/*
 * Plays the world animation matching the pet's mood: the eating clip when GameData's pet is angry,
 * the smiling clip otherwise.
 */
using UnityEngine;

public class PetAndWorldAnimation : MonoBehaviour {

    public Animator petAndWorldAnimation;

    public void StartAnimation () {

        Debug.Log(GameData.instance.pet.moodState);

        if (GameData.instance.pet.moodState == Pet.enMoodState.angry)
        {
            petAndWorldAnimation.Play("eatingWorld");
        }else
        {
            petAndWorldAnimation.Play("smilingWorld");
        }
	}
}
