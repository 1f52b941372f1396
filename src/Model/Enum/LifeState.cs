/*
 * A zombie AI's life state; BaseZombie sets it to DEAD once its health reaches zero.
 */
namespace Model.Enum {
	public enum LifeState
	{
		ALIVE,
		DEAD
	}
}
