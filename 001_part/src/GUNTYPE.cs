/// <summary>
/// Handgun mode weapons. Exactly four, 0..3: HandgunBox picks one with Random.Range(0,4) and
/// the number indexes the four meshes and hand sprites.
/// </summary>
public enum GUNTYPE
{
	HANDGUN = 0,
	BOOMERANG = 1,
	HARPOON = 2,
	RPG = 3
}
