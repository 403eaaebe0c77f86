/// <summary>
/// A product id and its localized price text, as Purchaser lists them once the store is
/// initialized.
/// </summary>
public class IAPItem
{
    public string sku;
    public string price;

    public IAPItem(string sku, string price)
    {
        this.sku = sku;
        this.price = price;
    }
}
