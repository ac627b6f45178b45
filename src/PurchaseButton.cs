/// <summary>
/// Buys its product from the store when its Button is clicked.
/// </summary>
public class PurchaseButton : ButtonClickHandler
{
    public BillingManager.Products product;

    protected override void OnButtonClick()
    {
        BillingManager.Purchase(product);
    }
}
