/*
 * The hippo whose collisions decide the level's outcome. Each physics step it stores its velocity.
 * A collision ends the game on a RED, wins on a House, and otherwise plays an impact sound whose
 * volume grows with the speed along the contact normal. While one finger is held, each eye moves
 * along a small tilted ellipse around its rest point to look toward the finger. Which of two
 * renderers is shown follows the static DefaultSex, applied in Awake and pushed to the last
 * created hippo whenever it changes.
 */
using UnityEngine;
using Extensions;
using Extensions.Math;
using Extensions.Audio;

public class Hippo : HippoObject, ITeleportable {

	private const float HIPPO_MIN_SPEED = 2.5f;
	private const float HIPPO_MAX_SPEED = 7.5f;
	private const float HIPPO_MIN_SOUND = 0.15f;
	private const float HIPPO_MIN_SPEED_SOUND_B = 8f;
	private const float HIPPO_MAX_SOUND = 1f;
	private static IAudioClip clip;

	public enum HippoSex : int { Gay = 0, Girl = 1 }

	/// <summary>
	/// The hippo that DefaultSex changes reach; each Awake sets it.
	/// </summary>
	private static Hippo LastCreatedHippoObject;

	public Transform eyeLeft, eyeRight;

	public MeshRenderer HippoGay, HippoGirl;

	private Vector3 LastVelocity;

	private Rigidbody rigidbody;

	private static Camera camera;

	private static readonly Vector3 leftEyeDefaultPostion = new Vector3(-0.134f, 0.35f, -0.54f);

	private static readonly Vector3 rightEyeDefaultPostion = new Vector3(0.134f, 0.35f, -0.54f);

	/// <summary>
	/// Eye rest points in screen pixels, recomputed on each touch frame.
	/// </summary>
	private static Vector3 leftEyeDefaultPostionPixel;

	private static Vector3 rightEyeDefaultPostionPixel;

	// Parameters of elipse, which described movement of eyes
	private static readonly float elipseA = 0.023f;

	private static readonly float elipseB = 0.05f;
	
	private static readonly float elipseLeftRotation = -23f;

	private static readonly float elipseRightRotation = 23f;

	/// <summary>
	/// Built once in the static constructor from the two ellipse tilts.
	/// </summary>
	private static readonly Matrix2 rotationMatrixLeft;
	private static readonly Matrix2 rotationMatrixRight;

	private float temp;

    static Hippo() {
        // Each matrix has rows (cos, sin) and (-sin, cos) for the tilt: -23° for the left eye and
        // 23° for the right.
        float cos = Mathf.Cos(elipseLeftRotation * Mathf.Deg2Rad);
        float sin = Mathf.Sin(elipseLeftRotation * Mathf.Deg2Rad);

        rotationMatrixLeft = new Matrix2(new float[][] {
            new float[] { cos, sin },
            new float[] { -sin, cos}
        });

        cos = Mathf.Cos(elipseRightRotation * Mathf.Deg2Rad);
        sin = Mathf.Sin(elipseRightRotation * Mathf.Deg2Rad);
        rotationMatrixRight = new Matrix2(new float[][] {
            new float[] { cos, sin },
            new float[] { -sin, cos}
        });
    }
	
    private void Awake() {

		// A new hippo shows the current default and becomes the one that later DefaultSex changes
		// reach.
		CurrentSex = DefaultSex;
		LastCreatedHippoObject = this;

		//Определение текстур уже при отображении
		if (TextureMaterial_02 == null) {
			TextureMaterial_02 = HippoGay.sharedMaterial;
            TextureMaterial_02.mainTexture = MyTextureResources.Resources[TextureType.Elements_02][Extensions.Windows.Window.SCREEEN_FORMAT].Texture;
		}
	}

	private void Start() {
		if (camera == null) {
			camera = Main.Camera;
		}
		rigidbody = base.rigidbody;

		// The fall clip is loaded once, shared by every hippo, and set as the Hippo source's clip.
		if (clip == null) {
			clip = Main.Player.GetClip(ClipType.Hippo_Fall);
			Main.Player.GetSource(SourceType.Hippo).clip = clip;
		}
	}

	private void FixedUpdate() {
		LastVelocity = rigidbody.velocity;
	}

	private void Update() {
		#region Move eyes

		if (MyInput.Input.touchCount == 1) {
			if (MyInput.Input.touches[0].phase == TouchPhase.Moved || MyInput.Input.touches[0].phase == TouchPhase.Stationary) {
				// Each rest point is turned by the body's rotation, moved to the body's position
				// and projected to pixels, so the eyes follow a turning hippo.
				leftEyeDefaultPostionPixel = camera.WorldToScreenPoint(transform.localToWorldMatrix.MultiplyVector(leftEyeDefaultPostion) + transform.position);
				rightEyeDefaultPostionPixel = camera.WorldToScreenPoint(transform.localToWorldMatrix.MultiplyVector(rightEyeDefaultPostion) + transform.position);

				Vector3 position = MyInput.Input.touches[0].position;

				#region Left

				// Vector2.Angle is unsigned, from 0 to 180 away from straight up. The side test
				// below reads Input.mousePosition and turns this into a full angle counted from
				// +X: straight above gives 90, to the right gives 450-90=360, and to the left
				// gives 90+90=180.
				temp = Vector2.Angle(Vector2.up, position - leftEyeDefaultPostionPixel);

				if (leftEyeDefaultPostionPixel.x >= Input.mousePosition.x) {
					temp += 90;
				} else {
					temp = 450 - temp;
				}
				// The body's Z rotation and half the ellipse tilt are removed before converting to
				// radians.
				temp -= transform.rotation.eulerAngles.z + elipseLeftRotation / 2;
				temp *= Mathf.Deg2Rad;

				// A point on an ellipse with semi-axes 0.023 across and 0.05 up, rotated by the
				// left matrix, is added to the rest point.
				eyeLeft.localPosition = leftEyeDefaultPostion + new Vector3(elipseA * Mathf.Cos(temp), elipseB * Mathf.Sin(temp), 0) * rotationMatrixLeft;

				#endregion
    
				#region Right

				temp = Vector2.Angle(Vector2.up, position - rightEyeDefaultPostionPixel);

				if (rightEyeDefaultPostionPixel.x >= Input.mousePosition.x) {
					temp += 90;
				} else {
					temp = 450 - temp;
				}
				temp -= transform.rotation.eulerAngles.z + elipseRightRotation / 2;
				temp *= Mathf.Deg2Rad;

				eyeRight.localPosition = rightEyeDefaultPostion + new Vector3(elipseA * Mathf.Cos(temp), elipseB * Mathf.Sin(temp), 0) * rotationMatrixRight;
				
				#endregion
			}
		}
		#endregion
	}

	private void OnCollisionEnter(Collision col) {
		// Ignores collisions reported after the hippo was deactivated earlier in the same step.
		if (!gameObject.active) {
			return;
		}
		Vector3 normal = col.contacts[0].normal.normalized;

		// Speed along the contact normal, taken from the velocity stored before the impact.
		temp = new Vector3(LastVelocity.x * normal.x, LastVelocity.y * normal.y, 0).magnitude;

		// The private tag field hides Component.tag, so this stores the other collider's tag
		// without retagging the hippo.
		tag = col.collider.collider.tag;
		switch (tag) {
			case "RED": {
				// The RED object must carry a RED component, whose Play runs before the game ends.
				col.collider.gameObject.GetComponent<RED>().Play();

				Main.Player.PlaySound(SourceType.GUI, ClipType.GameOverRED);
				Main.game_Over();
				gameObject.SetActiveRecursively(false);
				break;
			}
			case "House": {
				Main.Particles.ShowParticle(ParticleType.House, col.collider.transform.position);
				Main.Win();
				gameObject.SetActiveRecursively(false);
				break;
			}
			default: {
				// Impacts at or below 2.5 make no sound.
				if (temp > HIPPO_MIN_SPEED) {
					HippoObject hippo = col.collider.gameObject.GetComponent<HippoObject>();
					

					if (hippo != null) {
						HippoObjectType type = hippo.Type;
						// The rocks use the rock sound at full computed volume; Ice makes no sound.
						if (HippoObjectType.RockAllStart < type && type < HippoObjectType.RockAllEnd) {
							Main.Player.PlayOneShot(SourceType.Hippo, ClipType.RockFall, GetSound(temp));
							return;
						} else if (hippo.Type == HippoObjectType.Ice) {
							return;
						}
					} 
					if (temp > HIPPO_MIN_SPEED) {
						// Above 8, the heavy fall clip plays as well and the hippo's source plays
						// at a tenth of the computed volume; slower hits use three tenths.
						if (temp > HIPPO_MIN_SPEED_SOUND_B) {
							Main.Player.PlaySound(SourceType.Elements, ClipType.Hippo_FallB);
							Main.Player.PlaySoundLast(SourceType.Hippo, 0.1f * GetSound(temp));
						} else {
							Main.Player.PlaySoundLast(SourceType.Hippo, 0.3f * GetSound(temp));
						}
					}
				}
				break;
			}
		}
	}

	private static float GetSound(float magnitude) {
		// The speed above the 2.5 threshold is capped at 7.5 and mapped to 0.15 to 1. Speed 5
		// gives 2.5/7.5 = 0.33 and a volume of 0.15+0.85*0.33 ≈ 0.43; any speed of 10 or more
		// gives 1.
		magnitude = Mathf.Min(magnitude - HIPPO_MIN_SPEED, HIPPO_MAX_SPEED);
		magnitude /= HIPPO_MAX_SPEED;

		return HIPPO_MIN_SOUND + (HIPPO_MAX_SOUND - HIPPO_MIN_SOUND) * magnitude;
	}

	private void OnDisable() {
		// The static reference is cleared only when gameObject.active still reads true at this
		// point.
		if (gameObject.active) {
			LastCreatedHippoObject = null;
		}
	}

	#region Implemented abstract

	public override void OnTouched() {
		Main.Player.PlaySound(SourceType.Elements, ClipType.No);
	}

	public override Vector3 GetVelocity {
		get { return LastVelocity; }
	}

	public override HippoObjectType Type {
		get { return HippoObjectType.Hippo; }
	}
	#endregion

	#region ITeleportable

	public void BeforeTeleport() {
		// Collider off, body stopped and frozen while it is carried; AfterTeleport restores the
		// dynamic body.
		collider.enabled = false;

		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
	}

	public void AfterTeleport() {
		collider.enabled = true;

		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
	}

	public Transform GetTeleportableObject() {
		return transform;
	}

	#endregion
	
	public HippoSex CurrentSex {
		// Read from which renderer is enabled, so it reflects the last value set.
		get { return HippoGay.enabled ? HippoSex.Gay : HippoSex.Girl; }

		set {
			// Exactly one of the two renderers stays enabled for either value.
			switch (value) {
				case HippoSex.Gay:
				HippoGay.enabled = true;
				HippoGirl.enabled = false;
				break;

				case HippoSex.Girl:
				HippoGay.enabled = false;
				HippoGirl.enabled = true;
				break;
			}
		}
	}



	public static HippoSex DefaultSex {
		get { return _sex; }
		// Stored for hippos that have not woken yet, and pushed at once to the last created one if
		// there is one.
		set {
			_sex = value;
			if (LastCreatedHippoObject != null) {
				LastCreatedHippoObject.CurrentSex = _sex;
			}
		}
	}

	private string tag;

	private static HippoSex _sex;

}
