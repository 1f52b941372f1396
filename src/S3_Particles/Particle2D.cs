/*
 * Plays named particle effects from the shared ParticleManager at screen or world positions of a
 * 2D camera, optionally parented to that camera. The camera is found on demand, preferring one
 * tagged QuadCam and otherwise using the main camera. It is searched for again whenever the cached
 * camera is destroyed or inactive. The extra helper is built once and keeps the camera current at
 * that moment.
 */
using UnityEngine;
using S3_Particles.Extras;

namespace S3_Particles
{
	public class Particle2D{
		private Camera _camera2D;
		private Particle2DExtra _extra;
		private int cameraLayerMask;
		
		//카메라 Initializer.
		public Particle2D( int cameraLayerMask ) {
			this.cameraLayerMask = cameraLayerMask;
		}
		
		//2D 카메라 : 월드 카메라 보다는 상위레벨에 위치해야함.
		protected Camera camera2D
		{
			get{
				// A destroyed camera compares as false in Unity, so this triggers a fresh search.
				_camera2D = ( _camera2D && _camera2D.gameObject ) ? _camera2D : FindCamera2D() ;
				if( _camera2D && !_camera2D.gameObject.activeInHierarchy ) { _camera2D = FindCamera2D(); }
				return _camera2D;
			}
			set
			{
				_camera2D = value;
			}
		}
		
		//Getter
		public Particle2DExtra extra{
			get {
				_extra = _extra ?? new Particle2DExtra( camera2D );
				return _extra;
			}
		}
		
		//CameraCenter 캐널라이즈
		private Vector3 cameraCenter{
			// Integer division means a 1921-pixel width gives x 960; z 20 puts the point twenty
			// units in front when converted to world space.
			get { return new Vector3( Screen.width/2, Screen.height/2, 20 ); }
		}
		
		//ParticleManager Getter
		private ParticleManager particleManager { get { return ParticleManager.instance; } }
		
		
		//카메라상에 파티클 플레이
		public void OnScreen( string name ){  OnScreen( name, cameraCenter );  }
		//카메라상에 특정 목표에 파티클 플레이
		public void OnScreen( string name, Vector3 screenPosition ){  OnScreen( name, screenPosition, false );  }
		
		public void OnScreen( string name, Vector3 screenPosition, bool isCameraObject ) {
			if( camera2D == null ){ return; }
			// Overrides any given depth, placing the effect half a unit in front of the camera.
			screenPosition.z = 0.5f;
			Vector3 pos = camera2D.ScreenToWorldPoint( screenPosition );
			ParticleSystem particle = particleManager.SetParticle( particleManager.GetParticle( name ), pos, Quaternion.identity, isCameraObject ? camera2D.transform : null );
			if( particle == null ) { return; }
			if( isCameraObject ) {
				particle.transform.position = pos;
			}
			particle.Play();
		}
		
		//카메라상의 포지션을 기준으로 한 월드 좌표에 파티클 플레이
		public void OnWorld( string name ){  OnWorld( name, camera2D.ScreenToWorldPoint( cameraCenter ) );  }
		//카메라상의 포지션을 기준으로 한 월드 좌표에 파티클 플레이
		public void OnWorld( string name, Vector3 worldPosition ){  OnWorld( name, worldPosition, false );  }
		
		//카메라상의 포지션을 기준으로 한 월드 좌표에 파티클 플레이
		public void OnWorld( string name, Vector3 worldPosition, bool isCameraObject, float zDistance = 20 ) {
			if( camera2D == null ){ return; }
			// The round trip keeps the point's screen x and y but moves it to zDistance along the
			// view, so a point 5 units deep ends up 20 deep.
			Vector3 screenPos = camera2D.WorldToScreenPoint( worldPosition );
			screenPos.z = zDistance;
			Vector3 pos = camera2D.ScreenToWorldPoint( screenPos );
			ParticleSystem particle = particleManager.SetParticle( particleManager.GetParticle( name ), pos, Quaternion.identity, isCameraObject ? camera2D.transform : null );
			if( particle == null ) { return; }
			if( isCameraObject ) {
				particle.transform.position = pos;
			}
			particle.Play();
		}
		
		//카메라 캐널라이즈
		private Camera FindCamera2D(){
			Camera[] cams = Object.FindObjectsOfType<Camera>();
			Camera cam = Camera.main;
			// If several cameras carry the tag, the last one found wins.
			for ( int i = 0; i < cams.Length; i++ ) { cam = cams[i].CompareTag( "QuadCam" ) ? cams[i] : cam; }
			return ( cam == null ) ? Camera.main : cam;
		}
		
	}
}
