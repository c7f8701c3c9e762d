/*
 * Character with standard, happy and blink visuals. While idle it blinks every 4 to 10 seconds
 * through chained Invoke calls, and Play switches it to the happy animation and ends blinking.
 */
using UnityEngine;

public class RED : HippoObject
{
		public GameObject Standart;
		public GameObject Happy;
		public GameObject Blink;
	
		private const float BlinkTime = 4f;
		private const float BlinkedTime = .3f;
		private Transform blinkTransform;
		private Transform standartTransform;
		private Rigidbody rigidBody;
		/// <summary>
		/// InvokeBlink waits for blink and Blinking waits for blinking. None stops the chain, since
		/// both callbacks then return at once.
		/// </summary>
		private REDBlinkState blinkState = REDBlinkState.None;
		private enum REDBlinkState {InvokeBlink,Blinking,None}
		private Vector3 LastVelocity;
		private readonly float[] RandomBlinkRange = {0f,6f};
	
		void Awake ()
		{
		blinkTransform = Blink.transform;
		standartTransform = Standart.transform;
				rigidBody = this.rigidbody;
		blinkState = REDBlinkState.InvokeBlink;
		// The float Range adds 0 to 6 seconds, so the first blink comes 4 to 10 s after Awake.
		Invoke("blink",BlinkTime + UnityEngine.Random.Range(RandomBlinkRange[0],RandomBlinkRange[1]));
				// The z scale is divided by 0.8, so scale (1,1,1) gives V 1.25 and a mass of 0.75
				// at ice density.
				rigidBody.mass = MassChanger.CalculateMass (ColliderType.Box, MaterialType.Ice, this.transform, new Vector3(1,1,0.8F));
		if (HippoObject.TextureMaterial_01 == null) {
			HippoObject.TextureMaterial_01 = this.blinkTransform.renderer.sharedMaterial;
			HippoObject.TextureMaterial_01.mainTexture = MyTextureResources.Resources[TextureType.Elements_01][Extensions.Windows.Window.SCREEEN_FORMAT].Texture;
		}
		}
	
		void blink ()
		{
				if (blinkState == REDBlinkState.None)
						return;
				// While it moves faster than 0.2, the blink is put off by a new random delay.
				if (LastVelocity.magnitude > .2f)
						Invoke ("blink", BlinkTime + UnityEngine.Random.Range (RandomBlinkRange [0], RandomBlinkRange [1]));
				else {
						// blink moves Blink to 0.01 below Standart's z, and blinking moves it 0.01
						// above after 0.3 s. This swaps their depth order and keeps x and y.
						Blink.transform.position = new Vector3 (
								blinkTransform.position.x,
								blinkTransform.position.y,
								standartTransform.position.z - 0.01f);
						blinkState = REDBlinkState.Blinking;
						Invoke ("blinking", BlinkedTime);
				}
		}

		void blinking ()
		{
				if (blinkState == REDBlinkState.None)
						return;
				Blink.transform.position = new Vector3 (
								blinkTransform.position.x,
								blinkTransform.position.y,
								standartTransform.position.z + 0.01f);
				blinkState = REDBlinkState.InvokeBlink;
				Invoke ("blink", BlinkTime + UnityEngine.Random.Range (RandomBlinkRange [0], RandomBlinkRange [1]));
		}
	
		void FixedUpdate ()
		{
				LastVelocity = rigidBody.velocity;
		}
	
		public void Play ()
		{
				// Happy takes Standart's position and the other two renderers are hidden before
				// the animation plays.
				Happy.transform.position = Standart.transform.position;
				Standart.transform.renderer.enabled = false;
				Blink.transform.renderer.enabled = false;
				Animation animation = Happy.GetComponent<Animation> ();
				animation.Play ();
				blinkState = REDBlinkState.None;
				Main.Particles.ShowParticle (ParticleType.Red, gameObject.transform.position);
		}
	
		public override void OnTouched ()
		{
	Main.Player.PlaySound (SourceType.Elements, ClipType.No);
		}
	
        public override HippoObjectType Type
        {
            get
            {
                return HippoObjectType.Red;
            }
        }
		
		public override Vector3 GetVelocity {
				get {
						return LastVelocity;
				}
		}
}
