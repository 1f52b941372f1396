/*
 * The kinds of city piece that CityObjectsPool hands out: center blocks, side blocks and exits.
 */
namespace CityObjects {
	public enum ObjectType
	{
		CenterBlock,
		SideBlock,
		Exit
	}
}
