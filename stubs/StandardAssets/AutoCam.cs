// Stand-in for Unity Standard Assets' AutoCam: keeps its target and follows it each LateUpdate.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	public class AutoCam : MonoBehaviour
	{
		[SerializeField] Transform m_Target;

		public Transform Target { get { return m_Target; } }

		public void SetTarget(Transform newTransform) { m_Target = newTransform; }

		void LateUpdate()
		{
			if (m_Target == null) return;
			transform.position = m_Target.position;
			transform.rotation = m_Target.rotation;
		}
	}
}
