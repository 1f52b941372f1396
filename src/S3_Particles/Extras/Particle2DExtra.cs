/*
 * Plays a named particle effect from the shared ParticleManager at a point seen by the UI camera,
 * re-projecting it through another camera so it appears at the same place on screen.
 */
using S3_Particles.Extras;
using UnityEngine;

namespace S3_Particles.Extras
{
	public class Particle2DExtra{
		
		private Camera _uiCamera;
		private ParticleManager particleManager;
		
		//ExtraParticle Initializer
		public Particle2DExtra( Camera uiCamera ){
			 _uiCamera = uiCamera;
			particleManager = ParticleManager.instance;
		}
		
		
		//NGUI 상에 파티클이펙트 출력
		public void PlayOnNGUI( string name, Transform uiTransformTarget, Camera nguiCamera, bool isCameraChild = false ){
			PlayOnNGUI( name, uiTransformTarget.position, nguiCamera, isCameraChild );
		}
		
		//NGUI 커스톰포지션
		public void PlayOnNGUI( string name, Vector3 worldPosition, Camera nguiCamera, bool isCameraChild = false ){
			// Nothing plays without the UI camera given at construction.
			if( _uiCamera == null ){return;}
			// Viewport z is the distance in front of _uiCamera, so a point 10 units ahead ends up
			// 60 units ahead of nguiCamera, at the same screen fraction.
			Vector3 mViewportPos = _uiCamera.WorldToViewportPoint( worldPosition );
			// Vector3.forward * 50000/1000 adds 50 to the depth from _uiCamera; x and y stay viewport
			// fractions.
			Vector3 pos = nguiCamera.ViewportToWorldPoint( mViewportPos + Vector3.forward * 50000/1000 );
			ParticleSystem particle = particleManager.SetParticle( particleManager.GetParticle( name ), pos, Quaternion.identity, null );
			if( particle == null ) { return; }
			particle.transform.parent = isCameraChild ? nguiCamera.transform : null;
			particle.transform.localRotation = Quaternion.identity;
			particle.Play();
		}
	}
}
