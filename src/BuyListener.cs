using UnityEngine;

/// <summary>
/// Buy button for item. It shows the price, the halved one while the item is on sale, and hides
/// once the item is owned.
/// </summary>
public class BuyListener : MenuButton
{
    public PlayerItem item;

    public void Refresh()
    {
        if (item.possesion)
        {
            gameObject.SetActive(false);
            return;
        }

        // Inactive ones too: the sale window sets its price while it is still closed.
        GetComponentsInChildren<TextMesh>(true)[0].text = (item.is_on_sale ? item.price_on_sale : item.price).ToString();
    }

    /// <summary>
    /// With too little cash nothing is bought and the button stays.
    /// </summary>
    public override void OnTouch()
    {
        item.Buy();
        Refresh();
    }
}
