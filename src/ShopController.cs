using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopController : SingletonBehaviour<ShopController>
{
	/// <summary>
	/// One store entry: its id, whether it is consumable, the price text to show, and the reward to
	/// apply.
	/// </summary>
	internal class ShopProduct
	{
		public delegate void VoidDelegate();

		public string productId;

		public bool consumable;

		/// <summary>
		/// Shown until OnRequestProductCompleted overwrites it with the store's price; entries the
		/// store never returns keep it.
		/// </summary>
		public string price = "pending...";

		public ShopController.ShopProduct.VoidDelegate OnPurchase;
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

	public Action OnProductsDataDownloaded = delegate()
	{
	};

	public Action OnConsumed = delegate()
	{
	};

	private static readonly string iapPrefix = "com.ai.driftzone.";

	/// <summary>
	/// The table is static, so prices written into it are shared by every instance. Every
	/// OnPurchase sets IS_PAID_USER, which turns off interstitials in SupersonicController and
	/// UpsightController.
	/// </summary>
	private static readonly Dictionary<ShopController.ShopProductsEnum, ShopController.ShopProduct> shopProducts = new Dictionary<ShopController.ShopProductsEnum, ShopController.ShopProduct>
	{
		{
			ShopController.ShopProductsEnum.smallSupply,
			new ShopController.ShopProduct
			{
				productId = ShopController.iapPrefix + "small_supply",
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
			ShopController.ShopProductsEnum.goldStack,
			new ShopController.ShopProduct
			{
				productId = ShopController.iapPrefix + "gold_stack_2",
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
			ShopController.ShopProductsEnum.trunkFullOfGold,
			new ShopController.ShopProduct
			{
				productId = ShopController.iapPrefix + "trunk_full_of_gold_2",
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
			ShopController.ShopProductsEnum.bigDelivery,
			new ShopController.ShopProduct
			{
				productId = ShopController.iapPrefix + "big_delivery_2",
				consumable = true,
				OnPurchase = delegate
				{
					// With the bonus active this grants 40000 cash in total (10000 + 30000);
					// goldenVault gives 110000 the same way.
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
			ShopController.ShopProductsEnum.goldenVault,
			new ShopController.ShopProduct
			{
				productId = ShopController.iapPrefix + "golden_vault_2",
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
			ShopController.ShopProductsEnum.diamondPack,
			new ShopController.ShopProduct
			{
				productId = ShopController.iapPrefix + "diamond_pack",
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

	private int requestsAttempts;

	private void Awake()
	{
		IAP.init(PluginsConfiguration.googlePublicKey);
	}

	private void Start()
	{
		IAP.requestProductData(this.ProductIdsToArray(), this.ProductIdsToArray(), new Action<List<IAPProduct>>(this.OnRequestProductCompleted));
	}

	private void OnRequestProductCompleted(List<IAPProduct> products)
	{
		// A null result is retried up to 10 times in all. After that nothing more is requested,
		// productsDataDonwloaded stays false and ShopButtons never become ready. The counter is
		// never reset.
		if (products == null)
		{
			this.requestsAttempts++;
			if (this.showDebug)
			{
				Debug.Log("GPG products data was null, attempt: " + this.requestsAttempts);
			}
			if (this.requestsAttempts < 10)
			{
				IAP.requestProductData(this.ProductIdsToArray(), this.ProductIdsToArray(), new Action<List<IAPProduct>>(this.OnRequestProductCompleted));
			}
			return;
		}
		if (this.showDebug)
		{
			Debug.Log("GPG OnRequestProductCompleted " + (products == null));
			Debug.Log("GPG " + products);
			Debug.Log("GPG products count " + products.Count);
		}
		using (List<IAPProduct>.Enumerator enumerator = products.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				IAPProduct current = enumerator.Current;
				bool flag = false;
				if (this.showDebug)
				{
					Debug.Log(string.Concat(new object[]
					{
						"GPG received product: ",
						current.productId,
						" ",
						current.price
					}));
				}
				using (Dictionary<ShopController.ShopProductsEnum, ShopController.ShopProduct>.ValueCollection.Enumerator enumerator2 = ShopController.shopProducts.Values.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						ShopController.ShopProduct current2 = enumerator2.Current;
						// Products are matched by id only. Store products with no catalog entry
						// are just logged.
						if (current2.productId == current.productId)
						{
							current2.price = current.price;
							flag = true;
							break;
						}
					}
				}
				if (!flag && this.showDebug)
				{
					Debug.Log("IAP OnRequestProductData: something went terribly wrong, no product found with product ID: " + current.productId);
				}
			}
		}
		Debug.Log("GPG Products data downloaded");
		// The flag is set before the event fires, so a ShopButton enabled from here on sees it
		// even without the event.
		this.productsDataDonwloaded = true;
		this.OnProductsDataDownloaded();
		// Every entry the IAP plugin reports as Purchased gets its reward applied through the
		// id-based ConsumeProduct.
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

	public string GetPrice(ShopController.ShopProductsEnum product)
	{
		// The indexer throws KeyNotFoundException for an enum value missing from shopProducts; the
		// same holds for GetProductId, IsConsumable and the enum ConsumeProduct.
		return ShopController.shopProducts[product].price;
	}

	private string[] ProductIdsToArray()
	{
		List<string> list = new List<string>();
		foreach (ShopController.ShopProduct current in ShopController.shopProducts.Values)
		{
			list.Add(current.productId);
		}
		return list.ToArray();
	}

	public string GetProductId(ShopController.ShopProductsEnum product)
	{
		return ShopController.shopProducts[product].productId;
	}

	public bool IsConsumable(ShopController.ShopProductsEnum product)
	{
		return ShopController.shopProducts[product].consumable;
	}

	/// <summary>
	/// An unknown id is ignored without logging. OnConsumed fires only when a reward delegate
	/// actually ran.
	/// </summary>
	public void ConsumeProduct(string productId)
	{
		foreach (ShopController.ShopProduct current in ShopController.shopProducts.Values)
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

	public void ConsumeProduct(ShopController.ShopProductsEnum product)
	{
		if (ShopController.shopProducts[product].OnPurchase == null)
		{
			if (this.showDebug)
			{
				Debug.Log("Purchase completed but there is no OnPurchase action!");
			}
		}
		else
		{
			ShopController.shopProducts[product].OnPurchase();
			this.OnConsumed();
		}
	}
}
