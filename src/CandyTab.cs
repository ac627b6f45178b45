/*
 * Shop tab whose shiftable items are the candy packs; after each shift, the first holder's
 * purchase button is rebound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CandyTab : ShopTab
{
	public ConsumableCandies[] candies;
	public Transform[] itemHolders;

	protected override Transform[] GetItems()
	{
		Transform[] result = new Transform[candies.Length];

		for (int i = 0; i < result.Length; i++)
		{
			result[i] = candies[i].transform;
		}

		return result;
	}

	protected override void OnItemsShifted()
	{
		// Whichever pack now sits under holder 0 decides what the button buys; without this the
		// button keeps the previous product.
		itemHolders[0].GetComponent<PurchaseButton>().product = itemHolders[0].GetComponentInChildren<ConsumableCandies>().product;
	}
}
