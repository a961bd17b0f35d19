/*
 * Holds the fixed catalogue of in-app products and drives the store flow. Awake initialises IAP,
 * and Start requests product data for every catalogue ID. The completion handler retries on a null
 * result, copies store prices into the catalogue, raises OnProductsDataDownloaded, and then
 * applies any Android purchases that are in the Purchased state. Buttons read price, ID and
 * consumability by enum value, and after a purchase they call ConsumeProduct, which runs the
 * product's OnPurchase reward and then raises OnConsumed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopController : SingletonBehaviour<ShopController>
{
	internal class ShopProduct
	{
		public delegate void VoidDelegate();

		public string productId;

		public bool consumable;

		/// <summary>
		/// This text is shown until a store response overwrites it, because GetPrice returns the
		/// field as it is.
		/// </summary>
		public string price = "pending...";

		public VoidDelegate OnPurchase;
	}

	public enum ShopProductsEnum
	{
		smallSupply,
		goldStack,
		trunkFullOfGold,
		bigDelivery,
		goldenVault,
		diamondPack
	}

	[HideInInspector]
	public bool productsDataDonwloaded;

	public bool showDebug;

	/// <summary>
	/// Both actions start as empty delegates, so they can be invoked without a null check even with
	/// no subscribers.
	/// </summary>
	public Action OnProductsDataDownloaded = delegate()
	{
	};

	public Action OnConsumed = delegate()
	{
	};

	private static readonly string iapPrefix = "com.ai.driftzone.";

	/// <summary>
	/// The catalogue is static, so prices written by OnRequestProductCompleted are shared by every
	/// instance. Each ID is iapPrefix plus a suffix, and each OnPurchase adds cash, marks the user
	/// as paid and grants further unlocks.
	/// </summary>
	private static readonly Dictionary<ShopProductsEnum, ShopProduct> shopProducts = new Dictionary<ShopProductsEnum, ShopProduct>
	{
		{
			ShopProductsEnum.smallSupply,
			new ShopProduct
			{
				productId = iapPrefix + "small_supply",
				consumable = true,
				OnPurchase = delegate
				{
					Score.cash += 2500;
					GameSettings.IS_PAID_USER = true;
					TimeControler.BuyPernamentMultiplayer(2f);
				}
			}
		},
		{
			ShopProductsEnum.goldStack,
			new ShopProduct
			{
				productId = iapPrefix + "gold_stack_2",
				consumable = true,
				OnPurchase = delegate
				{
					Score.cash += 5000;
					GameSettings.IS_PAID_USER = true;
					TimeControler.BuyPernamentMultiplayer(4f);
				}
			}
		},
		{
			ShopProductsEnum.trunkFullOfGold,
			new ShopProduct
			{
				productId = iapPrefix + "trunk_full_of_gold_2",
				consumable = true,
				OnPurchase = delegate
				{
					Score.cash += 10000;
					GameSettings.IS_PAID_USER = true;
					TimeControler.unlimited_time_shift = true;
				}
			}
		},
		{
			ShopProductsEnum.bigDelivery,
			new ShopProduct
			{
				productId = iapPrefix + "big_delivery_2",
				consumable = true,
				OnPurchase = delegate
				{
					// With the bonus on, bigDelivery grants 10000 + 30000 = 40000 cash; otherwise
					// it grants 30000.
					if (ShowBonus.IS_BONUS)
					{
						Score.cash += 10000;
					}
					Score.cash += 30000;
					GameSettings.IS_PAID_USER = true;
					TimeControler.unlimited_time_shift = true;
				}
			}
		},
		{
			ShopProductsEnum.goldenVault,
			new ShopProduct
			{
				productId = iapPrefix + "golden_vault_2",
				consumable = true,
				OnPurchase = delegate
				{
					if (ShowBonus.IS_BONUS)
					{
						Score.cash += 30000;
					}
					Score.cash += 80000;
					GameSettings.IS_PAID_USER = true;
					TimeControler.unlimited_time_shift = true;
					RimsContainer.AllRims = true;
				}
			}
		},
		{
			ShopProductsEnum.diamondPack,
			new ShopProduct
			{
				productId = iapPrefix + "diamond_pack",
				consumable = true,
				OnPurchase = delegate
				{
					Score.cash += 200000;
					GameSettings.IS_PAID_USER = true;
					TimeControler.unlimited_time_shift = true;
					RimsContainer.AllRims = true;
					Season.ExtraFeeForUnlock = true;
				}
			}
		}
	};

	/// <summary>
	/// This counts null responses. The tenth null leaves it at 10, so no request follows: one
	/// initial request plus at most nine retries.
	/// </summary>
	private int requestsAttempts;

	private void Awake()
	{
		IAP.init(PluginsConfiguration.googlePublicKey);
	}

	private void Start()
	{
		// The full ID array is passed for both list parameters.
		IAP.requestProductData(this.ProductIdsToArray(), this.ProductIdsToArray(), this.OnRequestProductCompleted);
	}

	private void OnRequestProductCompleted(List<IAPProduct> products)
	{
		if (products == null)
		{
			this.requestsAttempts++;
			if (this.showDebug)
			{
				Debug.Log("GPG products data was null, attempt: " + this.requestsAttempts);
			}
			if (this.requestsAttempts < 10)
			{
				IAP.requestProductData(this.ProductIdsToArray(), this.ProductIdsToArray(), this.OnRequestProductCompleted);
			}
			return;
		}
		if (this.showDebug)
		{
			Debug.Log("GPG OnRequestProductCompleted " + (products == null));
			Debug.Log("GPG " + products);
			Debug.Log("GPG products count " + products.Count);
		}
		// Each returned product is matched to the catalogue by ID string and its price is
		// overwritten; IDs missing from the catalogue are only logged.
		foreach (IAPProduct product in products)
		{
			bool found = false;
			if (this.showDebug)
			{
				Debug.Log("GPG received product: " + product.productId + " " + product.price);
			}
			foreach (ShopProduct shopProduct in shopProducts.Values)
			{
				if (shopProduct.productId == product.productId)
				{
					shopProduct.price = product.price;
					found = true;
					break;
				}
			}
			if (!found && this.showDebug)
			{
				Debug.Log("IAP OnRequestProductData: something went terribly wrong, no product found with product ID: " + product.productId);
			}
		}
		Debug.Log("GPG Products data downloaded");
		// The flag is set before the event fires, so buttons enabled later also see the data as
		// ready.
		this.productsDataDonwloaded = true;
		this.OnProductsDataDownloaded();
		// Each Android purchase in the Purchased state has its reward applied through the ID-based
		// ConsumeProduct; an ID outside the catalogue matches nothing.
		using (List<GooglePurchase>.Enumerator enumerator3 = IAP.androidPurchasedItems.GetEnumerator())
		{
			while (enumerator3.MoveNext())
			{
				GooglePurchase current3 = enumerator3.Current;
				if (current3.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
				{
					this.ConsumeProduct(current3.productId);
				}
			}
		}
	}

	public string GetPrice(ShopProductsEnum product)
	{
		// An enum value missing from the catalogue makes this throw KeyNotFoundException; the same
		// holds for GetProductId and IsConsumable.
		return shopProducts[product].price;
	}

	private string[] ProductIdsToArray()
	{
		List<string> list = new List<string>();
		foreach (ShopProduct current in shopProducts.Values)
		{
			list.Add(current.productId);
		}
		return list.ToArray();
	}

	public string GetProductId(ShopProductsEnum product)
	{
		return shopProducts[product].productId;
	}

	public bool IsConsumable(ShopProductsEnum product)
	{
		return shopProducts[product].consumable;
	}

	/// <summary>
	/// This is a linear search by ID that stops at the first match, so an unknown ID does nothing.
	/// OnConsumed is raised only when a reward actually ran.
	/// </summary>
	public void ConsumeProduct(string productId)
	{
		foreach (ShopProduct current in shopProducts.Values)
		{
			if (current.productId == productId)
			{
				if (current.OnPurchase == null)
				{
					if (this.showDebug)
					{
						Debug.Log("Purchase completed but there is no OnPurchase action!");
					}
				}
				else
				{
					current.OnPurchase();
					this.OnConsumed();
				}
				break;
			}
		}
	}

	/// <summary>
	/// This is the enum-keyed form used after a button purchase, with the same handling of a null
	/// OnPurchase.
	/// </summary>
	public void ConsumeProduct(ShopProductsEnum product)
	{
		if (shopProducts[product].OnPurchase == null)
		{
			if (this.showDebug)
			{
				Debug.Log("Purchase completed but there is no OnPurchase action!");
			}
		}
		else
		{
			shopProducts[product].OnPurchase();
			this.OnConsumed();
		}
	}
}
