using UnityEngine;

public class MoneyManager : MonoBehaviour
{
    public static MoneyManager Instance;

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("candiesNumber"))
        {
            PlayerPrefs.SetInt("candiesNumber", 0);
        }

        Instance = this;
    }

    /// <returns>
    /// Returns Current amount players money
    /// </returns>
    public int GetCurrentMoney()
    {
        return PlayerPrefs.GetInt("candiesNumber");
    }

    /// <summary>
    /// Substract number candies from the sum
    /// </summary>
    /// <returns>
    /// Returns true if need ammount of candies more than price of the purchases; else returns false
    /// </returns>
    public bool BuySomething(int price)
    {
        var currentMoney = PlayerPrefs.GetInt("candiesNumber");

        // An exact balance is allowed: a price equal to the total leaves zero.
        if (currentMoney - price < 0)
        {
            return false;
        }

        else
        {
            // The stored value is read again here, and a negative price adds candy.
            PlayerPrefs.SetInt("candiesNumber", PlayerPrefs.GetInt("candiesNumber") - price);
        }

        return true;
    }

    /// <summary>
    /// Changes only the stored total; CandyPanel keeps its own displayed copy.
    /// </summary>
    public void AddMoney(int number)
    {
        print("zz");
        PlayerPrefs.SetInt("candiesNumber", PlayerPrefs.GetInt("candiesNumber") + number);
    }
}
