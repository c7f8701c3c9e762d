/*
 * Breakable ice block that breaks when either body reached breakSpeed as IceTrigger recorded it,
 * playing a sound and particles.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Ice : HippoObject
{
		public IceTrigger trigger;
		public float breakSpeed;
	
		private void Awake() {
		
				rigidbody.mass = MassChanger.CalculateMass (ColliderType.Box, MaterialType.Ice, this.transform);
		// The first element to wake sets the material shared by all HippoObjects and its texture;
		// later ones skip this.
		if (HippoObject.TextureMaterial_01 == null) {
			HippoObject.TextureMaterial_01 = this.transform.FindChild ("SquaredIcePlane").renderer.sharedMaterial;
			HippoObject.TextureMaterial_01.mainTexture = MyTextureResources.Resources[TextureType.Elements_01][Extensions.Windows.Window.SCREEEN_FORMAT].Texture;
		}
		}
	
		void OnCollisionEnter (Collision col)
		{
				// The trigger stores squared speeds, so breakSpeed is compared in squared units: 3
				// m/s reads as 9.
				if (trigger.LastIceVelocity > breakSpeed || trigger.LastOtherVelocity > breakSpeed) {
						Main.Player.PlaySound (SourceType.Elements, ClipType.IceDestroyed);
						Main.Particles.ShowParticle (ParticleType.Ice, transform.position);
						Destroy (gameObject);
				}
		}
	
		public override void OnTouched ()
		{
		Main.Player.PlaySound (SourceType.Elements, ClipType.No);
		}
	
        public override HippoObjectType Type {
			get {
				return HippoObjectType.Ice;
			}
		}
		
		public override Vector3 GetVelocity {
				get {
						return Vector3.zero;
				}
		}
}
