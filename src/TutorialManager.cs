/*
 * Runs the tutorial's collectable Spoots. StartGameplay resets the tutorial dummies and creates
 * one Spoot per dummy, and Collect removes each gathered Spoot and awards score. The last
 * collection grants the tutorial achievement and ends gameplay. StopGameplay destroys the Spoots
 * and HUD arrows still in the lists and clears both.
 */
using UnityEngine;
using System.Collections.Generic;
using Stuff;

public class TutorialManager : SingletonBehaviour<TutorialManager>, ICollectorManager {
    public Spoot spootPrefab;
    public List<Spoot> spoots;

    public SpootArrowOnHud spootArrowOnHudPrefab;
    public List<SpootArrowOnHud> spootArrowsOnHud;

    float bonus;

    void Generate() {
        Spoot spoot = Instantiate(spootPrefab) as Spoot;


        // Without a serialized list, the Spoot is parented to a dummy from GetDummy and has an
        // even chance of being made non-positive; otherwise the dummies set its transform
        // directly.
        if(!LevelsManager.CurrentLevel.dummies.useSerializedPositionAndRotationList) {
            SceneDummy dummy = SingletonBehaviour<LevelsManager>.Instance.tutorial.dummies.GetDummy(1f);
            if(Random.value < 0.5f) {
                spoot.positive = false;
            }
            TransformUtilities.SetParentAndResetTransform(spoot.gameObject, dummy.gameObject, false);

        } else {
            SingletonBehaviour<LevelsManager>.Instance.tutorial.dummies.SetTransform(spoot.gameObject.transform, 1f);
        }
        spoots.Add(spoot);
    }


    public void Collect(Spoot spootToRemove) {
        spoots.Remove(spootToRemove);
        // The bonus is truncated to int when scored, so it adds 0 for the first nine collections,
        // while it is still below 1.
        bonus += 0.1f;
        SingletonBehaviour<GameplayScore>.Instance.DriftBurnerScore(1, ( int ) bonus);
        // An empty list means every generated Spoot was collected, which ends the tutorial.
        if(spoots.Count == 0) {
            AchievementsManager.FinishTutorial.Achieve();
            SingletonBehaviour<GameplayManager>.Instance.EndGameplay();
        }
    }

    public void NewSpootArrow() {
    }

    public void ArrangeSpootArrows() {
    }

    public void StartGameplay() {
        // Cleared here so each run's bonus starts from zero.
        bonus = 0;
        // Dummies are reset before the count is read and Spoots generated from them.
        SingletonBehaviour<LevelsManager>.Instance.tutorial.dummies.Reset();
        for(int i = 0; i < SingletonBehaviour<LevelsManager>.Instance.tutorial.dummies.DummiesCount; i++) {
            Generate();
        }
    }

    public void StopGameplay() {
        foreach(Spoot s in spoots) {
            Destroy(s.gameObject);
        }
        foreach(SpootArrowOnHud s in spootArrowsOnHud) {
            Destroy(s.gameObject);
        }
        spoots.Clear();
        spootArrowsOnHud.Clear();
    }

}
