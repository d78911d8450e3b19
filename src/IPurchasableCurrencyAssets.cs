/*
 * Declares a getter-only property through which implementers expose their currency pack array.
 */
using UnityEngine;

	public interface IPurchasableCurrencyAssets
	{
		PurchasableCurrencyPack[] purchasableCurrencyPack { get; }
	}
