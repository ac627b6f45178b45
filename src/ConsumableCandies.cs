/*
 * Tags a candy item with the billing product it sells.
 */
using UnityEngine;

public class ConsumableCandies : MonoBehaviour
{
	public BillingManager.Products product;
}
