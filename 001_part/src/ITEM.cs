/// <summary>
/// Consumable items, in the order of the daily gift ids and the item shop rows.
/// </summary>
public enum ITEM
{
	HEAL,
	BOMB,
	ACID,
	THUNDER,
	SLOW
}
