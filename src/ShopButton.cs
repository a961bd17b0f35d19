/*
 * A menu button that sells one shop product. It shows the price that ShopController holds for that
 * product and stays inactive until the product data has downloaded. When touched, it starts a
 * consumable or non-consumable purchase by product ID. On success it fires a Tapstream event named
 * after the enum value and has ShopController apply the reward.
 */
using System;
using UnityEngine;

public class ShopButton : MenuButton
{
	public ShopController.ShopProductsEnum product;

	public TextMesh price_textMesh;

	/// <summary>
	/// Only OnProductsDownloaded sets this, so OnTouch does nothing until a product data request
	/// has succeeded.
	/// </summary>
	private bool ready;

	private void Awake()
	{
		if (SingletonBehaviour<ShopController>.Instance.productsDataDonwloaded)
		{
			this.OnProductsDownloaded();
		}
		else
		{
			this.UpdatePrice();
		}
	}

	private void UpdatePrice()
	{
		this.price_textMesh.text = SingletonBehaviour<ShopController>.Instance.GetPrice(this.product);
	}

	/// <summary>
	/// The button subscribes on every enable and also catches up at once if the download already
	/// finished; otherwise a button enabled after the download would never become ready.
	/// </summary>
	private void OnEnable()
	{
		SingletonBehaviour<ShopController>.Instance.OnProductsDataDownloaded += this.OnProductsDownloaded;
		if (SingletonBehaviour<ShopController>.Instance.productsDataDonwloaded)
		{
			this.OnProductsDownloaded();
		}
	}

	private void OnDisable()
	{
		// This guards against the controller already being gone, for example during teardown.
		if (SingletonBehaviour<ShopController>.Instance != null)
		{
			SingletonBehaviour<ShopController>.Instance.OnProductsDataDownloaded -= this.OnProductsDownloaded;
		}
	}

	private void OnProductsDownloaded()
	{
		this.ready = true;
		this.UpdatePrice();
	}

	public override void OnTouch()
	{
		if (this.ready)
		{
			if (SingletonBehaviour<ShopController>.Instance.IsConsumable(this.product))
			{
				IAP.purchaseConsumableProduct(SingletonBehaviour<ShopController>.Instance.GetProductId(this.product), new Action<bool, string>(this.OnPurchase));
			}
			else
			{
				IAP.purchaseNonconsumableProduct(SingletonBehaviour<ShopController>.Instance.GetProductId(this.product), new Action<bool, string>(this.OnPurchase));
			}
		}
	}

	private void OnPurchase(bool purchased, string error)
	{
		if (purchased)
		{
			Tapstream.Event eventObj = new Tapstream.Event(this.product.ToString(), false);
			Tapstream.FireEvent(eventObj);
			SingletonBehaviour<ShopController>.Instance.ConsumeProduct(this.product);
		}
		else if (SingletonBehaviour<ShopController>.Instance.showDebug)
		{
			Debug.Log("IAP - purchase failed: " + error);
		}
	}
}
