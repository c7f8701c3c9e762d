/*
 * A cage that catches the first hippo or Red-type object to hit it while it is empty. A touch
 * frees a caught hippo and removes the cage. Collisions and touches set CacheState right away and
 * store an action, and the action's changes to objects run at the start of the next FixedUpdate.
 * Impacts faster than 1 also play a fall sound, judged by the velocity stored in the previous
 * step.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Cage : HippoObject {

	private delegate void Action();

	public GameObject EmptyTexture;

	public GameObject RedCacheTexture;

	private Vector3 LastVelocity = Vector3.zero;

	private Transform myTransform;
	private Rigidbody rigidbody;

	private ObjectType CacheState;

	private GameObject CachedObject;

	private Action action;

	#region implemented abstract 

	public override HippoObjectType Type {
		get { return HippoObjectType.Cage; }
	}

	public override Vector3 GetVelocity {
		get { return LastVelocity; }
	}
	
	#endregion

	private void Awake() {
		myTransform = transform;
		rigidbody = base.rigidbody;
		// Hidden at start but with its renderer on, so activating it later is enough to show it.
		RedCacheTexture.active = false;
		RedCacheTexture.renderer.enabled = true;
	}

	public override void OnTouched() {
		// Only a caught hippo is freed; a Red or empty cage just plays the refusal sound.
		switch(CacheState) {
			case ObjectType.Hippo:
			action = () => {
				// Undoes the capture: the hippo is reactivated, gets gravity again and goes back
				// under the level.
				CachedObject.active = true;
				CachedObject.rigidbody.useGravity = true;
				CachedObject.transform.parent = Info.LevelController.CURRENT_LEVEL_TRANSFORM;

				CacheState = ObjectType.Empty;
				gameObject.SetActiveRecursively(false);

				Main.Particles.ShowParticle(ParticleType.Cage, myTransform.position, EmptyTexture.transform.rotation);
				Main.Player.PlaySound(SourceType.Elements, ClipType.CageDestroyed);
			};
			break;
			
			case ObjectType.Red:
			Main.Player.PlaySound(SourceType.Elements, ClipType.No);
			//игнорировать
			break;
			
			case ObjectType.Empty:
			Main.Player.PlaySound(SourceType.Elements, ClipType.No);
			break;
		}
	}

	private void OnCollisionEnter(Collision collision) {
		// A full cage catches nothing more and only makes its impact sound.
		if (CacheState != ObjectType.Empty) {
			PlaySound();
			return;
		}
		GameObject coll = collision.collider.gameObject;

		HippoObject obj = coll.GetComponent<HippoObject>();
		if (obj != null) {
			switch(obj.Type) {
				case HippoObjectType.Hippo:
				// CacheState is set at once, so a second hit in the same step is not caught too;
				// moving the hippo into the cage waits for FixedUpdate.
				CacheState = ObjectType.Hippo;
				action = () => {
					CachedObject = obj.collider.gameObject;

					CachedObject.active = false;
					CachedObject.rigidbody.velocity = Vector3.zero;
					CachedObject.rigidbody.angularVelocity = Vector3.zero;
					CachedObject.transform.parent = myTransform;
					// Velocities are cleared and the hippo is placed at the cage's origin, so it
					// comes out still and in place when freed.
					CachedObject.transform.localPosition = Vector3.zero;
				};
				break;
				
				case HippoObjectType.Red:
				// Red makes the cage refuse every later touch and collision.
				CacheState = ObjectType.Red;
				action = () => {
					obj.collider.gameObject.SetActiveRecursively(false);
					EmptyTexture.active = false;
					RedCacheTexture.active = true;
				};
				break;
			}
		}

		PlaySound();
	}

	private void PlaySound() {
		if (LastVelocity.magnitude > MIN_SOUND_SPEED)
			Main.Player.PlaySound(SourceType.Elements, ClipType.CageFall);
	}

	private void FixedUpdate() {
		if (action != null) {
			action();
			action = null;
		}
		// Stored after the action at each step, so PlaySound judges the speed from before an
		// impact.
		LastVelocity = rigidbody.velocity;
	}

	#region Const Fields

	private const float MIN_SOUND_SPEED = 1f;
	#endregion
}
