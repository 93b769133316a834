/*
 * Simulates the pet's needs: counters gather elapsed seconds and, when one reaches its period, a
 * bar or flag changes, with the Add methods clamping the bars to 0–100. LivingLogics advances
 * every rule by a block of seconds; the live coroutine calls it with 1 each second, and larger
 * blocks replay or predict time in one call. Mood is recomputed from the three bars after they
 * change and then drives population changes, and a population of zero marks the pet dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Pet : MonoBehaviour {

    //Pet Vars

    public int ageTimeCounter;
    /// <summary>
    /// These counters hold seconds gathered toward each rule's period and are saved and restored,
    /// so a period in progress survives a restart; eatPopulationTimeCounter is not among those
    /// saved.
    /// </summary>
    public int hungerTimeCouter;
    public int healthTimeCounter;
    public int energyTimeCounter;
    public int eatPopulationTimeCounter;
    public int poopOnScreenTimeCounter;
    public int stinkOnScreenTimeCounter;

    public int hungerBar;
    public int energyBar;
    public int healthBar;
    public int moodBar;

    /// <summary>
    /// Modifiers scale each loss or gain; at 1, hunger drops 1 point per 160 seconds.
    /// </summary>
    public int healthModifier = 1;
    public int energyModifier = 1;
    public int hungerModifier = 1;

    public int sick;
    public int weightAlert;
    public int populationAlert;

    public int poopOnScreen;
    public int stinkOnScreen;

    public int hungerTimeSec = 160;
    public int energyTimeSec = 160;
    public int healthTimeSec = 160;
    public int ageTimeSec = 43200;
    public int eatPopulationTimeSec = 10;
    public int poopOnScreenTimeSec = 7200;
    public int stinkOnScreenTimeSec = 14400;

    [HideInInspector]
    public int actionTimeSec = 3;

    public string[] foodsArray = new string[] { "triton", "fish", "witness" };
    public string favoriteFood;

    public string namePet;
    public int population;
    public int age;
    public float weight;

    public enMoodState moodState;

    public enum enMoodState
    {
        none,
        exited,
        happy,
        sad,
        angry
    }

    public enStage stage;

    public enum enStage
    {
        Baby,
        Adolescence,
        Adulthood
    }

    public enSpecie specie;

    public enum enSpecie
    {
        Cthulhu
    }

    public enState state;

    public enum enState
    {
        idle,
        sleeping,
        eating,
        healing,
        cleaning,
        bathing,
        playing,
        dead,
        negativeAnswer,
        touching,
        none
    }

    /// <summary>
    /// Runs until the pet's coroutines are stopped; each pass advances every rule by one second.
    /// </summary>
    public IEnumerator InitLivingCoroutines ()
    {
        while(true)
        {

            LivingLogics(1);

            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Order matters: mood is computed after hunger, health and energy update, so the population
    /// step uses this block's mood. Each rule fires at most once per call and overshoot past a
    /// period is dropped: a counter at 155 with blockTime 10 reaches 165, fires and restarts at 0.
    /// </summary>
    public void LivingLogics(int blockTime)
    {
        HungerLogic(blockTime);
        HealthLogic(blockTime);
        EnergyLogic(blockTime);
        AgeLogic(blockTime);
        PoopLogic(blockTime);
        MoodLogic();
        EatPopulationLogic(blockTime);
        StinkLogic(blockTime);
    }

    public void StartLiving ()
    {
        // Only one living loop runs at a time.
        StopAllCoroutines();
        StartCoroutine(InitLivingCoroutines());
    }

    public void HungerLogic(int blockTime)
    {

        hungerTimeCouter = hungerTimeCouter + blockTime;

        if (hungerTimeCouter >= hungerTimeSec)
        {
            AddHunger(-hungerModifier);
            hungerTimeCouter = 0;
        }

    }

    public void HealthLogic (int blockTime)
    {
        healthTimeCounter = healthTimeCounter + blockTime;

        if(healthTimeCounter >= healthTimeSec)
        {

            // Health drops only while idle, by the modifier times the number of set poop, stink
            // and sickness flags, so 0 to 3 points per period at modifier 1; a bar at 0 makes the
            // pet sick.
            if (state == enState.idle)
            {
                AddHealth(-healthModifier * (stinkOnScreen + poopOnScreen + sick));
            }

            if(healthBar == 0)
            {
                sick = 1;
            }

            healthTimeCounter = 0;
        }

    }

    public void EnergyLogic (int blockTime)
    {

        energyTimeCounter = energyTimeCounter + blockTime;

        if(energyTimeCounter >= energyTimeSec)
        {

            // Sleeping restores 16 energy per period, capped at 100, unless hunger is empty or the
            // pet is sick, in which case it loses 1, or 2 when sick; awake it loses 1.
            if (state == enState.sleeping)
            {
                if(hungerBar == 0 || sick == 1)
                {
                    AddEnergy(-energyModifier * (sick + 1));
                }
                else if (energyBar < 100)
                {
                    AddEnergy(energyModifier * 16);
                }


            } else if(state != enState.sleeping)
            {
                AddEnergy(-energyModifier);
            }
            energyTimeCounter = 0;
        }

    }

    public void AgeLogic (int blockTime)
    {

        ageTimeCounter = ageTimeCounter + blockTime;

        // One year per 43200 seconds; ages 0–5 are Baby, 6–10 Adolescence, above 10 Adulthood.
        if(ageTimeCounter >= ageTimeSec)
        {
            age = age + 1;

            if(age <= 5)
            {
                stage = enStage.Baby;

            }else if(age > 5 && age <= 10){
                stage = enStage.Adolescence;
            }else if (age > 10)
            {
                stage = enStage.Adulthood;
            }

            ageTimeCounter = 0;
        }

    }

    public void PoopLogic(int blockTime)
    {
       
        // Poop appears after 7200 seconds with none on screen and costs 5 energy; while it is
        // present the counter stays at 0, so the wait restarts once it is cleared.
        if(poopOnScreen == 0)
        {
            poopOnScreenTimeCounter = poopOnScreenTimeCounter + blockTime;

            if(poopOnScreenTimeCounter >= poopOnScreenTimeSec)
            {
                poopOnScreen = 1;
                poopOnScreenTimeCounter = 0;
                AddEnergy(-5);
            }

        }else
        {
            poopOnScreenTimeCounter = 0;
        }
    }

    public void StinkLogic(int blockTime)
    {

        if (stinkOnScreen == 0)
        {
            stinkOnScreenTimeCounter = stinkOnScreenTimeCounter + blockTime;

            if (stinkOnScreenTimeCounter >= stinkOnScreenTimeSec)
            {
                stinkOnScreen = 1;
                stinkOnScreenTimeCounter = 0;
            }

        }
        else
        {
            stinkOnScreenTimeCounter = 0;
        }
    }

    public void MoodLogic()
    {
        // Integer average of the three bars: health 90, energy 60, hunger 30 give 60, which is
        // happy. Branches are checked top-down, so 60–84 is happy, 50–59 none, 34–49 sad and below
        // 34 angry.
        moodBar = (healthBar + energyBar + hungerBar) / 3;

        if(moodBar >= 85)
        {
            moodState = enMoodState.exited;
        }else if(moodBar >= 60 && moodBar < 85)
        {
            moodState = enMoodState.happy;
        }
        else if (moodBar >= 50 && moodBar < 65)
        {
            moodState = enMoodState.none;
        }
        else if (moodBar >= 34 && moodBar < 50)
        {
            moodState = enMoodState.sad;
        }
        else if (moodBar >= 0 && moodBar < 34)
        {
            moodState = enMoodState.angry;
        }
    }

    /// <summary>
    /// With a 10-second period, an angry pet loses 1 population per period, live or in the replay.
    /// </summary>
    public void EatPopulationLogic(int blockTime)
    {

        eatPopulationTimeCounter = eatPopulationTimeCounter + blockTime;

        // An excited pet gains 1 population per period instead; the zero check below runs on every
        // call, not only when the period fires.
        if (eatPopulationTimeCounter >= eatPopulationTimeSec)
        {

            if(moodState == enMoodState.angry)
            {
                switch (stage)
                {
                    case enStage.Baby:

                        AddPopulation(-1);

                         break;
                    case enStage.Adolescence:

                        AddPopulation(-1);
                        break;
                    case enStage.Adulthood:

                        AddPopulation(-1); 
                        break;
                }
            }else if (moodState == enMoodState.exited)
            {
                AddPopulation(1);
            }

            eatPopulationTimeCounter = 0;
        }

        if(population == 0)
        {
            Die();
        }

    }



    public void AddHealth (int value)
    {
        if (value > 0)
        {
            // Positive values clamp at 100 and others at 0: 95 plus 10 gives 100, 3 minus 5 gives
            // 0.
            healthBar = (healthBar + value > 100) ? 100 : healthBar += value;
        }
        else
        {
            healthBar = (healthBar + value <= 0) ? 0 : healthBar += value;
        }
    }

    public void AddEnergy (int value)
    {
        if (value > 0)
        {
            energyBar = (energyBar + value > 100) ? 100 : energyBar += value;
        }
        else
        {
            energyBar = (energyBar + value <= 0) ? 0 : energyBar += value;
        }
    }

    public void AddHunger (int value)
    {
        if (value > 0)
        {
            hungerBar = (hungerBar + value > 100) ? 100 : hungerBar += value;
        }
        else
        {
            hungerBar = (hungerBar + value <= 0) ? 0 : hungerBar += value;
        }
    }
    
    public void AddWeight (int value)
    {

        // Weight has a floor of 0 but no ceiling; CheckWeight then flags anything below 10 or
        // above 200.
        weight = (weight + value <= 0) ? 0 : weight += value;

        CheckWeight();
    }

    public void CheckWeight()
    {
        if(weight > 200)
        {
            weightAlert = 1;
        }
        else if(weight < 10)
        {
            weightAlert = 1;
        }else if(weight >= 10 && weight <= 200)
        {
            weightAlert = 0;
        }
    }

    public void CheckPopulation()
    {
        // The alert is raised when population is at or below the stage's threshold: 100 for Baby,
        // 300 for Adolescence, 1000 for Adulthood.
        switch (stage)
        {
            case enStage.Baby:

                if (population <= 100)
                {
                    populationAlert = 1;
                }
                else
                {
                    populationAlert = 0;
                }

                break;
            case enStage.Adolescence:

                if (population <= 300)
                {
                    populationAlert = 1;
                }
                else
                {
                    populationAlert = 0;
                }
                break;
            case enStage.Adulthood:

                if (population <= 1000)
                {
                    populationAlert = 1;
                }
                else
                {
                    populationAlert = 0;
                }
                break;
        }
    }

    public void AddPopulation(int value)
    {
        // Clamped at 0; once population is 0, EatPopulationLogic marks the pet dead.
        population = (population + value <= 0) ? 0 : population += value;

        CheckPopulation();
    }

    public void Die ()
    {
        state = enState.dead;
    }

    public void ResetAllTimeCounter ()
    {
        // Chained assignment sets all seven counters to 0.
        hungerTimeCouter = energyTimeCounter = healthTimeCounter = poopOnScreenTimeCounter = ageTimeCounter = stinkOnScreenTimeCounter = eatPopulationTimeCounter = 0;
    }

    public void StopAllPetCoroutines ()
    {
        StopAllCoroutines();
    }

}
