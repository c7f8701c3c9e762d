/*
 * Rock whose shape comes from the inspector type. Awake picks the matching mass formula,
 * collisions play a fall sound above speed 1, and touches play the refusal sound.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Rock : HippoObject
{ 
		[SerializeField]
		public HippoObjectType type;
		private Vector3 LastVelocity;
		private const float MIN_SOUND_SPEED = 1;
		private Rigidbody rigidbody;
	
		void Awake ()
		{
				rigidbody = base.rigidbody;
		// Types other than the three rocks leave the mass as set in the editor and print a
		// message.
		switch (type) {
		case HippoObjectType.CylinderRock:
			rigidbody.mass = MassChanger.CalculateMass (ColliderType.Cylinder , MaterialType.Rock , this.transform);
			break;
		case HippoObjectType.SquaredRock:
			rigidbody.mass = MassChanger.CalculateMass (ColliderType.Box , MaterialType.Rock , this.transform);
			break;
		case HippoObjectType.TriangleRock:
			rigidbody.mass = MassChanger.CalculateMass (ColliderType.Triangle , MaterialType.Rock , this.transform);
			break;
		default:
			print ("Rock hasn't type");
			break;
		}
		// The first element to wake sets the shared material from its first child; the others skip
		// this.
		if (HippoObject.TextureMaterial_01 == null) {
			HippoObject.TextureMaterial_01 = this.transform.GetChild(0).renderer.sharedMaterial;
			HippoObject.TextureMaterial_01.mainTexture = MyTextureResources.Resources[TextureType.Elements_01][Extensions.Windows.Window.SCREEEN_FORMAT].Texture;
		}
		}
	
		void FixedUpdate ()
		{
				// Cached so OnCollisionEnter reads the speed from the step before the contact;
				// GetVelocity also returns it.
				LastVelocity = rigidbody.velocity;
		}
	
		void OnCollisionEnter (Collision collision)
		{
				if (LastVelocity.magnitude > MIN_SOUND_SPEED) {
						Main.Player.PlaySound (SourceType.Elements, ClipType.RockFall);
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
	Main.Player.PlaySound (SourceType.Elements, ClipType.No);
		}
	
		public override Vector3 GetVelocity {
				get {
						return LastVelocity;
				}
		}
}
