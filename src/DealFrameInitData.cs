/// <summary>
/// Item info and quantity that DealProductView passes to one DealFrame.
/// </summary>
public class DealFrameInitData
{
	public InventoryObjectInfo ObjectInfo { get; set; }

	public int Count { get; set; }
}
