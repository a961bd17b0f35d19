/*
 * A menu button that buys the next locked season for cash. OnEnable shows the price and either the
 * buy prompt or, when lastLocked is -1, the all-unlocked notice. OnTouch then replaces the prompt
 * with the not-enough-gold or great-deal panel. When the player can afford it, OnTouch also takes
 * the cash and unlocks seasons[lastLocked].
 */
using UnityEngine;

public class UnlockNextSeason : MenuButton{
    public GameObject buy;
    public GameObject need_more_gold;
    public GameObject great_deal;
    public GameObject info_all_allready_unlocked;
    public Cash_or_Bullet_Text unlockText;

    void OnEnable() {
        unlockText.amount = ResourcesData.cash_for_unlock_next_season.value;
        unlockText.UpdateSelf();
        bool everythingAlreadyUnlocked = SingletonBehaviour<LevelsManager>.Instance.lastLocked == -1;
        // Only this notice is null-checked; the other panels are used without a check.
        if(info_all_allready_unlocked != null) {
            info_all_allready_unlocked.SetActive(everythingAlreadyUnlocked);
        }
        buy.SetActive(!everythingAlreadyUnlocked);
        need_more_gold.SetActive(false);
        great_deal.SetActive(false);
    }

    public override void OnTouch() {
        // With nothing left to unlock, a touch changes nothing.
        if(SingletonBehaviour<LevelsManager>.Instance.lastLocked == -1)
            return;

        // Cash equal to the price is enough: 500 cash buys a 500 unlock and leaves 0.
        if(Score.cash < ResourcesData.cash_for_unlock_next_season.value) {
            buy.SetActive(false);
            need_more_gold.SetActive(true);
            great_deal.SetActive(false);
        } else {
            buy.SetActive(false);
            need_more_gold.SetActive(false);
            great_deal.SetActive(true);
            Score.cash -= ResourcesData.cash_for_unlock_next_season.value;
            int l = SingletonBehaviour<LevelsManager>.Instance.lastLocked;
            SingletonBehaviour<LevelsManager>.Instance.seasons[l].Unlock();
        }
    }
}
