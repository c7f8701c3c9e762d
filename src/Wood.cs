/*
 * Wood piece whose behavior depends on its inspector type. All types get wood mass and a hit
 * sound. Types in the fixed-point range creak when they start turning, and types in the rigid
 * range break when touched.
 */
using UnityEngine;

public class Wood : HippoObject
{
		[SerializeField]
		public HippoObjectType type;
	private const  float MIN_SOUND_SPEED = 1;
	private const float Scrip_Sound_angular_velocity = 0.6f;
		private Vector3 LastVelocity;
		private Rigidbody rigidbody;
		private	float angularVelocity;
		/// <summary>
		/// Static, so all Wood objects share one creak, and a new one starts only after it ends.
		/// </summary>
		private	static Extensions.Audio.IAudioSource LAST_SOUND;
	
		void Awake ()
		{
				rigidbody = base.rigidbody;
		rigidbody.mass = MassChanger.CalculateMass (ColliderType.Box, MaterialType.Wood, this.transform);
		if (HippoObject.TextureMaterial_01 == null) {
			// Takes the first child whose name contains plane, in any case.
			for (int i = 0; i < this.transform.GetChildCount (); i++)
				if (this.transform.GetChild (i).name.ToLower ().Contains ("plane")) {
					HippoObject.TextureMaterial_01 = this.transform.GetChild (i).renderer.sharedMaterial;
					HippoObject.TextureMaterial_01.mainTexture = MyTextureResources.Resources[TextureType.Elements_01][Extensions.Windows.Window.SCREEEN_FORMAT].Texture;
					break;
				}
		}
		}
	
		void FixedUpdate ()
		{
				LastVelocity = rigidbody.velocity;
		if (LAST_SOUND == null || !LAST_SOUND.isPlaying) {
			// The fixed-point types are the enum values between the start and end markers, with
			// both markers excluded.
			if (type > HippoObjectType.WoodAllWithFixedPointStart && type < HippoObjectType.WoodAllWithFixedPointEnd) {
				float angular = rigidbody.angularVelocity.magnitude;
				// Creaks on the rising edge past 0.6: e.g. 0.5 then 0.7 plays, but 0.7 then 0.8
				// does not. angularVelocity is not updated while a creak plays.
				if (angular > Scrip_Sound_angular_velocity && angularVelocity < Scrip_Sound_angular_velocity) {
					LAST_SOUND = Main.Player.PlaySound (SourceType.Elements, ClipType.WoodWithFixedPointScrip,0.3f);
				}
				angularVelocity = angular;
			}
		}
		}
	
		void OnCollisionEnter (Collision collision)
		{
				if (LastVelocity.magnitude > MIN_SOUND_SPEED) {
						Main.Player.PlaySound (SourceType.Elements, ClipType.Elements);
				}
		}

        public override HippoObjectType Type
        {
            get
            {
                return type;
            }
        }

		public override void OnTouched ()
		{
		// Only the rigid planks break when tapped, and every other type just refuses.
		if (type > HippoObjectType.WoodAllRigidStart && type < HippoObjectType.WoodAllRigidEnd) {
						// The piece and its children are deactivated rather than destroyed, and
						// the particle uses its position and rotation.
						gameObject.SetActiveRecursively (false);	
						Main.Particles.ShowParticle (ParticleType.Wood, gameObject.transform.position, transform.rotation);
			Main.Player.PlaySound (SourceType.Elements, ClipType.WoodDestroy);
				} else {
			Main.Player.PlaySound (SourceType.Elements, ClipType.No);
				}
		}
	
		public override Vector3 GetVelocity {
				get {
						return LastVelocity;
				}
		}
}
