/*
 * Bouncy spring that reacts to a hit whose contact normal lies within 30° of its up axis, either
 * way. Such a hit queues a push on the other body for the next physics step and starts a squash
 * animation that Update plays on springTexture over the next second.
 */
using UnityEngine;

public class Spring : HippoObject
{ 
	private	const float MaxAngle = 30f;
		private	const float TIME_SCALE_DOWN = 0.05f;
		private	const float TIME_SCALE_UP = 0.15f;
		private	const float MAX_SCALE = 0.8f;
		private	const float MAX_TIME = 1;
	
		public float SpringStrength = 100f;
		public Transform springTexture;
		/// <summary>
		/// Over 0.15 s the y scale dips to 0.8 at 0.05 s and returns to 1, while the move curves
		/// shift y by ±0.2.
		/// </summary>
		private readonly AnimationCurve scaleAnimation = new AnimationCurve (
		new Keyframe (0f, 1f),
		new Keyframe (TIME_SCALE_DOWN, MAX_SCALE),
		new Keyframe (TIME_SCALE_UP, 1f));
		
		private readonly AnimationCurve moveAnimationUP = new AnimationCurve (
		new Keyframe (0f, 0f),
		new Keyframe (TIME_SCALE_DOWN, (-1f + MAX_SCALE)),
		new Keyframe (TIME_SCALE_UP, 0f));
		
		private readonly AnimationCurve moveAnimationDOWN = new AnimationCurve (
		new Keyframe (0f, 0f),
		new Keyframe (TIME_SCALE_DOWN, (1f - MAX_SCALE)),
		new Keyframe (TIME_SCALE_UP, 0f));
	
		private AnimationCurve moveAnimation;
		private float time = -1;
		private Action action;
		private delegate void Action ();
		private Transform transform;	
		
		void Awake ()
		{
				transform = base.transform;
		}
		
		void OnCollisionEnter (Collision collision)
		{
		
				float angle = Vector3.Angle (collision.contacts [0].normal, transform.up);
		// Vector3.Angle gives 0 to 180, so this accepts normals near up or near down; e.g. 170
		// picks moveAnimationUP and 90 does nothing.
		if (Mathf.Abs (angle - 180f) < MaxAngle || Mathf.Abs (angle) < MaxAngle) {
						if (Mathf.Abs (angle) < MaxAngle) {
								moveAnimation = moveAnimationDOWN;
						} else {
								moveAnimation = moveAnimationUP;
						}
			time = Time.time;
						// The force scales with the other body's mass, so every body gets the same
						// acceleration. It runs in FixedUpdate, and a second hit before then
						// replaces it.
						action = delegate {
								collision.gameObject.rigidbody.AddForce (-collision.contacts [0].normal * SpringStrength*collision.gameObject.rigidbody.mass);
								Main.Player.PlaySound (SourceType.Elements, ClipType.Spring);
						};
				}
		}
	
		void FixedUpdate ()
		{
				if (action != null) {
						action ();
						action = null;
				}
		}
	
		void Update ()
		{
		// A time of -1 marks that no animation is running.
		if (time > 0) {
						float T = Time.time - time;
					
						if (T > MAX_TIME) {
								time = -1;
								springTexture.localScale = new Vector3 (1, 1, 1);
								springTexture.localPosition = new Vector3 (0, 0, 0);
						}
						springTexture.localScale = new Vector3 (1, scaleAnimation.Evaluate (T), 1);
						springTexture.localPosition = new Vector3 (0, moveAnimation.Evaluate (T), 0);
				}
		}
	
		public override void OnTouched ()
		{
	Main.Player.PlaySound (SourceType.Elements, ClipType.No);
		}
	
        public override HippoObjectType Type {
			get {
				return HippoObjectType.Spring;
			}
		}
		
		public override Vector3 GetVelocity {
				get {
						return Vector3.zero;
				}
		}
}
