// Stand-in for the app store's billing service: a purchase is always answered unpaid, so no
// candies are added; only a test's own call (SetPaidForTest) makes the store answer paid.
using UnityEngine;

public static class BillingManager
{
    /// <summary>
    /// The candy packs on sale; the number in a name is the pack's candies.
    /// </summary>
    public enum Products
    {
        candies_100,
        candies_500,
        candies_1000
    }

    private static bool paid;

    public static void SetPaidForTest(bool value)
    {
        paid = value;
    }

    public static void Purchase(Products product)
    {
        Debug.Log("Purchase " + product + (paid ? ": paid" : ": unpaid"));
        if (paid)
        {
            CandyPanel.Instance.AddCandies(int.Parse(product.ToString().Substring("candies_".Length)));
        }
    }
}
