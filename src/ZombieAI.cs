/// <summary>
/// A zombie's AI state.
/// </summary>
public class ZombieAI
{
	public Model.Enum.LifeState lifeState = Model.Enum.LifeState.ALIVE;
}
