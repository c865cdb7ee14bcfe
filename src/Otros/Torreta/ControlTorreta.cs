/*
 * Runs a deployed auto-turret. It plays the parent's deploy animation. For five seconds after
 * that, each physics step it looks for the nearest enemy in range that is neither dead nor
 * burning, turns toward it, and fires when aligned and the line of fire is clear. When the five
 * seconds are up it spawns a destruction effect and removes itself. Update owns activation and
 * lifetime, FixedUpdate owns targeting and firing, and FireProjectile, Recoil and FixedUpdate
 * share the barrel's rest position. setPlayerPropietarioTorreta must be called before the lifetime
 * ends, because expiry reports back to that owner.
 */
using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Enemigos;

namespace Assets.Code.Otros.Torreta
{
	public class ControlTorreta : MonoBehaviour {
		
		public GameObject efectDestruirTorreta;
		public GameObject objetoPadre;
		
		/// <summary>
		/// Radius of the enemy search sphere, and also the maximum length of the line-of-fire
		/// raycast.
		/// </summary>
		public float distance = 30f;
		/// <summary>
		/// Value nextFireTime must reach before a shot; for example, 1.0 with a 0.02 s fixed step
		/// takes 50 physics steps of counting.
		/// </summary>
		public float reloadTime = 1.0f;
		public float turnSpeed = 20.0f;
		public float firePauseTime = 0.25f;
		public GameObject projectile;
		public GameObject projectileSrcPoint;
		public float recoilForce = 1.0f;
		public float errorAmount = 1.0f;
		public float speed = 3;
		/// <summary>
		/// Offset added to the x, y and z of the aim point; FireProjectile sets it to zero, so only
		/// the first shot carries it.
		/// </summary>
		public float aimError = 0.15f;
		
		/// <summary>
		/// Kept between physics steps, but only acted on in a step where a candidate lowered
		/// minDistance.
		/// </summary>
		private GameObject target;
		private Transform myTransform;
		private float nextFireTime;
		private float nextMoveTime;
		/// <summary>
		/// Barrel's rest local position, captured in Start; Recoil moves the barrel away from it
		/// and FixedUpdate eases it back.
		/// </summary>
		private Vector3 oldPosition;
		private GameObject canyon;
		
		private Quaternion desiredRotation;
		
		private Vector3 targetPos;
		
		private bool torretaActivada;
		private float controlTiempoVidaTorreta;
		private GameObject playerPropietarioTorreta;

		void Start () 
		{
			
			Transform[] x;
			// A child whose Identidad id is "Canyon" is required, because FixedUpdate and Recoil
			// use canyon directly; if several match, the last one found wins.
			x = gameObject.GetComponentsInChildren<Transform>();
			foreach(Transform i in x)
			{
				if(i.GetComponent<Identidad>() != null && i.GetComponent<Identidad>().getId() == "Canyon")
				{
					oldPosition = i.localPosition;
					canyon = i.gameObject;
				}
			}
			// Starting at reloadTime lets the turret shoot the first aligned target without
			// waiting.
			nextFireTime = reloadTime;
			torretaActivada = false;
			controlTiempoVidaTorreta = 0f;
			objetoPadre.GetComponent<Animation>().Play("Desplegar");
			
			this.gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>(). configuracionSonido(1, 10, 500f);
			this.gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>().ejecutarAudio(0);
		}

		void Update () 
		{
			// The turret stays idle until the parent's deploy animation has finished.
			if(!objetoPadre.animation.IsPlaying("Desplegar"))
			{
				torretaActivada = true;
			}
			if(torretaActivada)
			{
				controlTiempoVidaTorreta += Time.deltaTime;
				
				// Lifetime counts only active time, so the five seconds start after deployment.
				if(controlTiempoVidaTorreta >= 5.0f)
				{
					torretaActivada = false;
					GameObject efecto = Instantiate(efectDestruirTorreta) as GameObject;
					efecto.transform.position = this.gameObject.transform.position;
					
					efecto.GetComponent<Assets.Code.Sonido.ControlSonido>(). configuracionSonido(1, 20, 100f);
					efecto.GetComponent<Assets.Code.Sonido.ControlSonido>().ejecutarAudio(0);
					
					playerPropietarioTorreta.GetComponent<StatePlayer>().setEstaTorretaCreada(false);
					// DestroyImmediate removes objetoPadre at once rather than at the end of the
					// frame.
					DestroyImmediate(objetoPadre);
				}
			}
		}

		void FixedUpdate()
		{
			if(torretaActivada)
			{	
				// Each step closes 10% of the gap back to rest, undoing Recoil; for example, a
				// local z of -0.2 becomes -0.18, then -0.162.
				canyon.transform.localPosition = Vector3.Lerp(canyon.transform.localPosition, oldPosition, 0.1f);
				
				Collider[] array = Physics.OverlapSphere(transform.position, distance);
				
				float minDistance = float.MaxValue;
				
				// Keeps the closest enemy that is neither dead nor burning; every collider with id
				// "Enemigo" is expected to carry a StateEnemy.
				for (int i = 0; i < array.Length; i ++) 
				{
					if(array[i].gameObject.GetComponent<Identidad>() != null && array[i].gameObject.GetComponent<Identidad>().id == "Enemigo")
					{
						if (Vector3.Distance (transform.position, array[i].transform.position) < minDistance && 
								!array[i].GetComponent<StateEnemy>().estaMuerto() && !array[i].GetComponent<StateEnemy>().isBurning()) 
						{
							minDistance = Vector3.Distance (transform.position, array[i].transform.position);
							target = array[i].gameObject;
						}
					}
				}
				// If no candidate was found this step, minDistance is still float.MaxValue, so a
				// target kept from an earlier step is ignored.
				if(target != null && minDistance <= distance)
				{
					CalculateAimPosition(target.gameObject.collider.bounds.center);
					Vector3 aimPoint = new Vector3(target.gameObject.collider.bounds.center.x + aimError, 
									target.gameObject.collider.bounds.center.y + aimError, target.gameObject.collider.bounds.center.z + aimError);
					Quaternion desiredRotation = Quaternion.LookRotation(aimPoint - transform.position);
					// The Slerp fraction is turnSpeed times the frame delta; for example, 20 ×
					// 0.02 turns 40% of the remaining angle each step.
					this.transform.rotation = Quaternion.Slerp (transform.rotation, desiredRotation, turnSpeed * Time.deltaTime);
					// Fires only when reloaded and within 10 degrees of the aim point; otherwise
					// the reload counter advances, so reloading only progresses while a target is
					// in range.
					if (nextFireTime >= reloadTime && 
						Vector3.Angle (transform.forward, aimPoint - transform.position) < 10) 
					{
						
						Vector3 directionTarget =  aimPoint - projectileSrcPoint.transform.position;
						RaycastHit hitInfo;
						// The fourth argument is a layer mask that leaves out the "Trampa"
						// layer. The shot goes out only if the first thing hit is an enemy.
						if (Physics.Raycast(projectileSrcPoint.transform.position, directionTarget, out hitInfo, distance, ~(1 << LayerMask.NameToLayer("Trampa"))) 
							&& hitInfo.collider.GetComponent<Identidad>() != null && hitInfo.collider.GetComponent<Identidad>().getId().Equals("Enemigo")) 
						{
							FireProjectile ();
							gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>(). apagarAudio(1);
							gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>(). configuracionSonido(1, 20, 500f);
							gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>().ejecutarAudio(1);
						}
					} 
					else
					{
						nextFireTime += Time.fixedDeltaTime;
					}
				}
			}
		}
		
		/// <summary>
		/// Reads the current target directly, so target must be non-null when it is called.
		/// </summary>
		public void CalculateAimPosition(Vector3 targetPos)
		{
			desiredRotation = Quaternion.LookRotation(target.gameObject.collider.bounds.center);
		}
		
		public void CalculateAimError()
		{
			
			aimError = 0;
		}
		
		public void FireProjectile()
		{
			// Restarts the reload count and drops the aim offset before the bullet is spawned.
			nextFireTime = 0;
			CalculateAimError();
			GameObject bullet = Instantiate (projectile, projectileSrcPoint.transform.position, projectileSrcPoint.transform.rotation) as GameObject;
			Vector3 forwardBullet = target.gameObject.collider.bounds.center - bullet.transform.position;
			bullet.GetComponent<Bullet>().objetivo = target.transform.position;
			bullet.GetComponent<Bullet>().propietarioBullet(this.transform.gameObject);
			bullet.transform.forward = forwardBullet;
			// The bullet's goal is a point 8 units past the target's collider centre along the
			// flight direction, since transform.forward has unit length.
			bullet.GetComponent<Bullet>().objetivo = target.gameObject.collider.bounds.center + bullet.transform.forward * 8.0f;
			Recoil();
		}
		
		/// <summary>
		/// Moves the barrel 40% of the way toward a point 0.5 back on local z, so each shot shifts
		/// it 0.2; for example, z 0 becomes -0.2.
		/// </summary>
		public void Recoil()
		{
			
			float newForceForward;
			float newForceBackward;
			
			newForceForward = canyon.transform.localPosition.z;
			newForceBackward = canyon.transform.localPosition.z - 0.5f;
			
			Vector3 newPosition = new Vector3 (canyon.transform.localPosition.x, canyon.transform.localPosition.y, newForceBackward);
			
			canyon.transform.localPosition = Vector3.Lerp (canyon.transform.localPosition, newPosition, 0.4f);
		}
		
		public void setPlayerPropietarioTorreta(GameObject owner)
		{
			playerPropietarioTorreta = owner;
		}
	}
}
