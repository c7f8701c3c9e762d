/*
 * Iron ball hanging from a Rope2D. Its mass uses the sphere formula, it plays a hit sound when
 * fast enough, and its first touch breaks the rope.
 */
using UnityEngine;

public class Kernel : HippoObject
{ 
		public Rope2D rope;
		/// <summary>
		/// Set each FixedUpdate, so a collision reads the speed from the step before the contact.
		/// </summary>
		private Vector3 LastVelocity;
		private Rigidbody rigidbody;
		private const float MIN_SOUND_SPEED = 1;
		private bool CanTouch = true;
	
		void Awake ()
		{
				rigidbody = base.rigidbody;
				// Sphere mass is π·x² of local scale times iron density, so scale 1 gives about
				// 4.82.
				rigidbody.mass = MassChanger.CalculateMass (ColliderType.Sphere, MaterialType.Iron, this.transform);
		if (HippoObject.TextureMaterial_01 == null) {
			HippoObject.TextureMaterial_01 = this.transform.GetChild (0).renderer.sharedMaterial;
			HippoObject.TextureMaterial_01.mainTexture = MyTextureResources.Resources[TextureType.Elements_01][Extensions.Windows.Window.SCREEEN_FORMAT].Texture;
		}
		
		
		}
	
		void OnCollisionEnter (Collision collision)
		{
				if (LastVelocity.magnitude > MIN_SOUND_SPEED) {
						Main.Player.PlaySound (SourceType.Elements, ClipType.KernelBall);
				}
		}
	
		void FixedUpdate ()
		{
				LastVelocity = rigidbody.velocity;
		}
	
		public override void OnTouched ()
		{
				
				// CanTouch makes the rope break only once; later touches play the refusal sound.
				if (CanTouch) {
						rope.BreakStartJoint ();
						rope.Destroy ();
						CanTouch = false;
						Main.Player.PlaySound (SourceType.Elements, ClipType.KernelBallRopeBreak);
				} else {
						Main.Player.PlaySound (SourceType.Elements, ClipType.No);
				}
		}
	
		public override HippoObjectType Type {
				get {
						return HippoObjectType.Kernel;
				}
		}
		
		public override Vector3 GetVelocity {
				get {
						return Vector3.zero;
				}
		}
}
