// Stand-in for Unity's UnityEngine.SceneManagement namespace; the scripts load scenes through
// Application, so it holds only the scene record.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get { return Application.loadedLevelName; } }
	}
}
