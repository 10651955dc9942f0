/// <summary>
/// A store product as listed in Resources/productList.json.
/// </summary>
public class ProductMeta
{
    public string productId;
    public string title;
    public string description;
    public string productPrice;
}
