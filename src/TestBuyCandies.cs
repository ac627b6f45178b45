/*
 * Gives 500 candies through CandyPanel when FreeCandies is called.
 */
using UnityEngine;
public class TestBuyCandies : MonoBehaviour
{
    public void FreeCandies()
    {
        CandyPanel.Instance.AddCandies(500, false, false);
    }
}
