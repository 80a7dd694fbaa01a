/// <summary>
/// Shop item and price rows; SkinDef is linked from SkinId at load and is null when no skin
/// matches.
/// </summary>
public class ShopItemDef : BasedDef
{
	public int Type { get; set; }
	public int freeUnlock { get; set; }
	public int SkinId { get; set; }

	public SkinDef SkinDef { get; set; }
}

public class ShopPriceDef : BasedDef
{
	public int Type { get; set; }
	public int BuyCount { get; set; }
	public int Price { get; set; }
}
