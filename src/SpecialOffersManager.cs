/*
 * Schedules a timed sale for one car and wires it to the sale window and the promotion button.
 * InitSetupCarsForSale only raises a flag. Update then waits until the resources manager reports
 * its first initialisation ready, or drops the request when no first initialisation is under way.
 * LoadSale keeps a persisted promotion end time per key and rolls a new one when it has passed. It
 * marks the item promoted only during the last truckPromotionDuration hours before that end.
 */
using UnityEngine;
using System;
using Stuff;

public class SpecialOffersManager : SingletonBehaviour<SpecialOffersManager>
{
    public BuyListener buyListenerForCarSaleWindow;
    public ShowOffer PromotionButton;

    bool start_setup;
    bool setuped, inicialized;

    public void InitSetupCarsForSale()
    {
        start_setup = true;
    }

    void SetupCarsForSale()
    {
        // The car at index 3 in CarsContainer is the one put on sale, so the list needs at least
        // four cars.
        var itemOnSale =
                SingletonBehaviour<CarsContainer>.Instance.cars[3];

        LoadSale("sale001", itemOnSale);

        SetupIfPromotedForSale(itemOnSale, true);
    }

    void Update()
    {
        if (start_setup)
        {
            if (ResourcesManager.first_inicialization)
            {
                if (ResourcesManager.ready_first_inicialization)
                {
                    SetupCarsForSale();
                    start_setup = false;
                }
            }
            else
            {
                start_setup = false;
            }
        }
    }

    public bool SetupIfPromotedForSale(PlayerItem item, bool status)
    {
        // An item is on sale only if LoadSale promoted it and the caller passed true.
        item.is_on_sale = item.is_promoted_to_be_on_sale && status;

        buyListenerForCarSaleWindow.item = item;
        // The sale window is activated even when the item is not on sale; the button's Setup hides
        // itself in that case.
        buyListenerForCarSaleWindow.gameObject.SetActive(true);
        buyListenerForCarSaleWindow.Refresh();

        PromotionButton.item = item;
        PromotionButton.Setup();

        Debug.Log("ON SALE IN: " + (DataTimeUtilities.TimeSpanTo(item.end_promotion_time).TotalHours - 24));

        return item.is_on_sale;
    }

    /// <summary>
    /// Loads the sale.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="itemOnSale">Item on sale.</param>
    public void LoadSale(string key, PlayerItem itemOnSale)
    {
        DateTime trackedPromotionEnd =
                System.DateTime.Now.AddHours(ResourcesData.truckPromotionStartMin.value + UnityEngine.Random.value * ResourcesData.truckPromotionStartMax.value);

        trackedPromotionEnd = PlayerPreffsDateTime.GetDateTime(key, trackedPromotionEnd, true);

        if (DataTimeUtilities.TimeSpanTo(trackedPromotionEnd).TotalSeconds < 0)
        {
            // An end already in the past is rolled forward by the duration plus a random part of
            // the interval, in hours.
            trackedPromotionEnd = System.DateTime.Now.AddHours(ResourcesData.truckPromotionDuration.value + UnityEngine.Random.value * ResourcesData.truckPromotionInterval.value);
        }

        // Example with a duration of 24: an end 10 hours away means the sale is running with 10
        // hours left, while an end 30 hours away means it starts in 6 hours.
        if (DataTimeUtilities.TimeSpanTo(trackedPromotionEnd).TotalHours < ResourcesData.truckPromotionDuration.value)
        {
            itemOnSale.is_promoted_to_be_on_sale = true;
        }
        else
        {
            itemOnSale.is_promoted_to_be_on_sale = false;
        }

        itemOnSale.end_promotion_time = trackedPromotionEnd;

        // Saving keeps the same end across sessions until it passes.
        PlayerPreffsDateTime.SetDateTime(key, trackedPromotionEnd);
    }
}
