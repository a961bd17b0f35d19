/*
 * Promotion button for a sale item. It stays active only while item exists, is on sale, is not
 * owned and has an end time in the future, and each frame it feeds the remaining time to the
 * TimeCounter. Touching opens the offer and closes the main menu.
 */
using UnityEngine;

public class ShowOffer : MenuButton
{
    public TimeCounter Timer_In_PromotionButton;
    public PlayerItem item;

    public override void OnTouch()
    {
        SingletonBehaviour<ExtraNotification>.Instance.ShowOffer();
        MainMenuManager.instance.CloseMainMenu();
    }

    void Start()
    {
        // Overwrites any inspector value with the TimeCounter on the same object.
        Timer_In_PromotionButton = GetComponent<TimeCounter>();
    }

    public void Setup()
    {
        if (item == null)
        {
            gameObject.SetActive(false);
        }
        else if (!item.is_on_sale || item.possesion)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Example: an end 90 seconds from now keeps it active, while an end already passed
            // gives negative seconds and hides it.
            gameObject.SetActive(((item.end_promotion_time - System.DateTime.Now).TotalSeconds > 0));
        }
    }

    void OnEnable()
    {
        // Because Setup runs on enable, enabling the button while the offer is not valid switches
        // it straight back off.
        Setup();
    }

    void Update()
    {
        if (item != null && item.is_on_sale && !item.possesion)
        {
            Timer_In_PromotionButton.time_span = item.end_promotion_time - System.DateTime.Now;
            Timer_In_PromotionButton.OnUpdate();

            // When the countdown passes zero, the sale flag is cleared on the item itself, so
            // later Setup calls hide the button too.
            if ((item.end_promotion_time - System.DateTime.Now).TotalSeconds < 0)
            {
                item.is_on_sale = false;
                gameObject.SetActive(false);
            }
        }
    }
}
