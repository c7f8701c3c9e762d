/*
 * A heavy physics ball that a touch can drag and that explodes when its fuse runs out or when it
 * is hit hard enough. The first touch grabs it and, if the fuse is not yet burning, lights it.
 * While held, the ball is kinematic and follows the finger in FixedUpdate, and any collision or
 * lost touch drops it. The explosion is stored in action and runs at the start of the next
 * FixedUpdate. A static count of burning fuses lets bombs share one looping countdown sound, which
 * stops when the count reaches zero.
 */
using UnityEngine;
using Extensions;

[RequireComponent(typeof(Rigidbody))]
public class Bomb : HippoObject, ITeleportable, IOnTouch {

	/// <summary>
	/// NotTouched until grabbed, Touching while dragged, and Touched afterwards; Touched also
	/// blocks any new grab.
	/// </summary>
	private enum State {
		NotTouched, Touching, Touched
	}

	#region Static members

	private static int _CountOfActivated = 0;

	#endregion

	#region Unity methods

	private void Awake() {
		// Each bomb's Awake resets the shared count, and fuses lit later in Start or by a touch
		// count up from zero.
		_CountOfActivated = 0;

		// The fuse effects end 0.4 s before the blast, so a TimeToExplosion of 3 gives 2.6 s of
		// burning rope.
		FireEffectsTime = TimeToExplosion - TIME_BEFORE_EXPLOSION;
		RopePlaneMaterial = RopePlane.renderer.material;
		rigidbody = base.rigidbody;
		rigidbody.mass = MassChanger.CalculateMass(ColliderType.Sphere, MaterialType.Iron, transform);
		rigidbody.maxAngularVelocity = MAX_ANGULAR_VELOCITY;
	}

	private void Start() {
		if (Activated) {
			CountDownToExplosion();
		}
	}

	private void FixedUpdate() {
		// Velocity is stored before this step's collisions, so OnCollisionEnter sees the speed
		// from before the impact.
		LastVelocity = rigidbody.velocity;

		if (action != null) {
			action();
			action = null;
		} else if (state == State.Touching) {
			if (MyInput.Input.touchCount == 1) {
				var touch = MyInput.Input.touches[0];
				if (touch.phase == TouchPhase.Moved) {
					// Projects the finger at the bomb's screen depth from when it was grabbed,
					// then adds Offset so the point first touched stays under the finger.
					Vector3 pos = camera.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, StartCameraPosition.z));
					transform.position = pos + Offset;
				}
			} else {
				StopMove();
			}
		}

		if (Activated) {
			float runtime = Time.time - StartActivationTime;
			// alpha runs from 0 to 1 over FireEffectsTime: the rope texture offset slides to 0.4
			// and the particle drops from 0.63 to 0.46. Afterwards alpha keeps growing until the
			// explosion clears Activated, but the particle is already hidden by then.
			float alpha = runtime / FireEffectsTime;

			Vector3 ropeParticlePosition = RopeParticle.localPosition;

			RopePlaneMaterial.mainTextureOffset = new Vector2(0, ROPE_Y_OFFSET * alpha);
			ropeParticlePosition.y = ROPE_Y_POS_START - ROPE_Y_POS_INTERVAL * alpha;

			RopeParticle.localPosition = ropeParticlePosition;
		}
	}

	private void OnDestroy() {
		// Bombs go only with their level, and a fuse still burning then never reaches
		// StopBompSound, so the looping countdown stops here.
		Main.Player.Stop(SourceType.BombSource);
	}

	private void OnCollisionEnter(Collision collision) {
		// Any contact drops a held bomb instead of being tested for a blast.
		if (state == State.Touching) {
			StopMove();
		} else {
			Vector3 normal = collision.contacts[0].normal.normalized;
			HippoObject obj = collision.collider.gameObject.GetComponent<HippoObject>();

			// Only the velocity parts along the contact normal count, doubled. Falling at 4 onto a
			// floor with normal (0,1) gives 8, which reaches FORCE_SENSITY of 7 and explodes;
			// falling at 3 gives 6 and does not.
			float force = new Vector3(LastVelocity.x * normal.x, LastVelocity.y * normal.y, 0).magnitude * 2;
			if (obj != null && obj.rigidbody != null) {
				// The other body's speed along the normal is added, weighted by its mass unless
				// its Type is the enum's default value.
				force += new Vector3(obj.GetVelocity.x * normal.x, obj.GetVelocity.y * normal.y, 0).magnitude * (obj.Type != default(HippoObjectType) ? obj.rigidbody.mass : 1);
			}
			if (force >= FORCE_SENSITY) {
				Explode();
			}
		}
	}

	#endregion

	#region Private methods

	private void Explode() {
		// The blast is deferred to the next FixedUpdate, and Touched stops any drag or new grab.
		// Invoke also calls this by name when the fuse time runs out.
		action = ExplodeAction;
		state = State.Touched;
	}

	private void StopBompSound() {
		RopeParticle.gameObject.active = false;
		// The count is clamped at zero, and the shared sound stops only when no fuse is left
		// burning.
		_CountOfActivated = Mathf.Max(0, _CountOfActivated - 1);
		if (_CountOfActivated <= 0) {
			Main.Player.Stop(SourceType.BombSource);
		}
	}

    private void ExplodeAction() {
        Vector3 explodePosition = transform.position;
        // Bodies are collected before the bomb deactivates itself.
        Collider[] colliders = Physics.OverlapSphere(explodePosition, EXPLOSION_RADIUS);
        gameObject.SetActiveRecursively(false);
        Rigidbody rBody;
        foreach (Collider hit in colliders) {
            rBody = hit.rigidbody;
            if (rBody != null) {
                // Hippos get a push scaled by 0.6 of their mass; other bodies get the plain
                // ExplosionPower.
                if(rBody.gameObject.tag == "Hippo") {
                    rBody.AddExplosionForce( ExplosionPower * rBody.mass * 0.6f, explodePosition, EXPLOSION_RADIUS);
                } else {
                    rBody.AddExplosionForce(ExplosionPower, explodePosition, EXPLOSION_RADIUS);
                }
            }
        }
        Main.Player.PlaySound(SourceType.Elements, ClipType.Explosion);
        Activated = false;
    }

    private void StopMove() {
		state = State.Touched;
		// Back to a dynamic body with zero velocity, so it falls from where the finger left it.
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		rigidbody.velocity = Vector3.zero;
	}

	private void StartMove() {
		// Kinematic so that gravity and collisions don't fight the positions set in FixedUpdate.
		rigidbody.isKinematic = true;
		state = State.Touching;
	}

	private void CountDownToExplosion() {
		// Counted here, so that fuses lit by a touch count as well as those lit from the start.
		_CountOfActivated++;
		Activated = true;
		RopeParticle.gameObject.active = true;
		
		// Invoke looks these methods up by name, so renaming StopBompSound or Explode breaks the
		// fuse.
		Invoke("StopBompSound", FireEffectsTime);
		Invoke("Explode", TimeToExplosion);
		
		StartActivationTime = Time.time;
		var src = Main.Player.GetSource(SourceType.BombSource);
		// The sound starts only if it is not already playing, and is forced to loop until
		// StopBompSound or OnDestroy stops it.
		if (!src.isPlaying) {
			Main.Player.PlaySound(SourceType.BombSource, ClipType.BombCountDown);	
		}

		if (!src.loop) {
			src.loop = true;	
		}
	}

	#endregion

	#region Public members

	public bool Activated;
	
	public float ExplosionPower;

	public override HippoObjectType Type {
		get { return HippoObjectType.Bomb; }
	}

	public float TimeToExplosion;

	public Transform RopeParticle;
	public Transform RopePlane;
	private Material RopePlaneMaterial;

	public override Vector3 GetVelocity {
		get { return LastVelocity; }
	}

	public void BeforeTeleport() {
		// The collider is turned off, any drag ends and the body is frozen while it is carried.
		// Velocity is cleared only while the body is still dynamic.
		collider.enabled = false;
		if(state == State.Touching) {
			state = State.Touched;
		}
		if (!rigidbody.isKinematic) {
			rigidbody.velocity = Vector3.zero;
		}
		
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
	}

	public void AfterTeleport() {
		collider.enabled = true;
		// Restores a dynamic body that falls; a drag ended in BeforeTeleport stays ended.
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
	}

	public Transform GetTeleportableObject() {
		return transform;
	}

	public override void OnTouched() {
		state = State.Touched;
	}

	#endregion

	#region Private members
	
	#region Consts

	private const float EXPLOSION_RADIUS = 5f;
	private const float FORCE_SENSITY = 7f;
	private const float MAX_ANGULAR_VELOCITY = 10f;
	private const float TIME_BEFORE_EXPLOSION = 0.4f;

    private const float ROPE_Y_OFFSET = 0.4f;

    private const float ROPE_Y_POS_START = 0.63f;
	private const float ROPE_Y_POS_END = 0.46f;
	private const float ROPE_Y_POS_INTERVAL = ROPE_Y_POS_START - ROPE_Y_POS_END;

    #endregion

    private delegate void Action();

	/// <summary>
	/// StartCameraPosition is the bomb's screen position when grabbed, and only its depth is used
	/// while dragging.
	/// </summary>
	private Vector3 LastVelocity, StartObjectPosition, Offset, StartCameraPosition;

	/// <summary>
	/// The pending change, run once at the next FixedUpdate and then cleared.
	/// </summary>
	private Action action;
	private Rigidbody rigidbody;
	private Camera camera;

	private State state;

	private float StartActivationTime;
	
	private float FireEffectsTime;
	#endregion
    
    #region IOnTouch

    public void OnTouch() {
        // Only the first touch grabs the bomb and lights the fuse, unless it burns from the start;
        // later touches play the refusal sound.
        if (state == State.NotTouched) {
            camera = TouchController.Camera;
            // set shift value
            StartObjectPosition = TouchController.LastHit.collider.gameObject.transform.position;
            // Offset from the touched point to the bomb's centre, added again at every drag step.
            Offset = StartObjectPosition - TouchController.LastHit.point;
            StartCameraPosition = camera.WorldToScreenPoint(StartObjectPosition);

            // start move
            StartMove();

            if (!Activated) {
                CountDownToExplosion();
            }
        } else if (state == State.Touched) {
            Main.Player.PlaySound(SourceType.Elements, ClipType.No);
        }
        TouchController.NextTouched = false;
    }

    #endregion
}
