/*
 * Reacts to a touch on the pet only while it is idle: the pet is marked touching, plays a bite
 * animation if angry or a punch otherwise, and returns to idle after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CthulhuTouch : MonoBehaviour {

    public PetManager petManager;

    public void OnTouchDown() {
        if(petManager.pet.state == Pet.enState.idle) {
            StartCoroutine(this.TouchPetCoroutine());
        }
    }

    IEnumerator TouchPetCoroutine () {
        petManager.pet.state = Pet.enState.touching;

        if(petManager.pet.moodState == Pet.enMoodState.angry) {
            petManager.petAnimations.Play("bitting");
        } else {
            petManager.petAnimations.Play("punch");
        }
        yield return new WaitForSeconds(1.0f);
        petManager.pet.state = Pet.enState.idle;
        yield break;
    }
}
