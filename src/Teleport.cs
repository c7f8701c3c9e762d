/*
 * Links two TeleportPoints so that an ITeleportable entering one while both are empty is moved to
 * the other over 0.6 s. For the first 0.3 s it stays at the source, shrinking to 0 and spinning
 * 480° about z. Then it jumps to the target and grows back as the spin unwinds. Both points stay
 * closed until the end.
 */
using UnityEngine;

public class Teleport : HippoObject
{
		public TeleportPoint FirstPoint;
		public TeleportPoint SecondPoint;
	
		private	const float ONE_TELEPORT_PHASE_TIME = 0.3f;
		private	const float TELEPORT_TIME = 0.6f;
		private	const float ROTATION_DEC = 480;
		
	
		private static AnimationCurve ScaleCurve = new AnimationCurve (
		new Keyframe (0f, 1f),
		new Keyframe (ONE_TELEPORT_PHASE_TIME, 0),
		new Keyframe (TELEPORT_TIME, 1));
	
		/// <summary>
		/// -1 means no teleport is running; otherwise it holds the Time.time of the start.
		/// </summary>
		private float startTeleportationTime = -1;
		private Transform teleportableTransform;
		private ITeleportable teleportableObject;
		private AnimationCurve RotationCurve;
		private float elapsed;
		private Vector3 objectScale;
		private Vector3 rotationVector;
		private Vector3 secondPosition;
		private Vector3 firstPosition;
		private TeleportPoint To;
			
		void Awake ()
		{
				FirstPoint.OnObjectEnter += new TeleportPoint.TeleportEventHandler (FirstPoint_OnObjectEnter);
				SecondPoint.OnObjectEnter += new TeleportPoint.TeleportEventHandler (SecondPoint_OnObjectEnter);
		}
	
		void FirstPoint_OnObjectEnter (HippoObject hippoObject)
		{
				TeleportTo (FirstPoint, SecondPoint, hippoObject);
		}
	
		void SecondPoint_OnObjectEnter (HippoObject hippoObject)
		{
				TeleportTo (SecondPoint, FirstPoint, hippoObject);
		}
	
		void FixedUpdate ()
		{
				if (startTeleportationTime > 0) {
			
						elapsed = Time.time - startTeleportationTime;
						// E.g. an elapsed time of 0.2 keeps the source position, and 0.45 gives
						// the target.
						if (elapsed > ONE_TELEPORT_PHASE_TIME) {
								teleportableTransform.position = secondPosition;
						} else {
								teleportableTransform.position = firstPosition;
						}
						teleportableTransform.localScale = objectScale * ScaleCurve.Evaluate (elapsed);
						rotationVector.z = RotationCurve.Evaluate (elapsed);
						teleportableTransform.rotation = Quaternion.Euler (rotationVector);
						// Opening clears both points' ID sets, and then the object's ID is put in
						// the target. This keeps the target non-Empty, so the object is not sent
						// straight back until its trigger exit removes the ID.
						if (elapsed > TELEPORT_TIME) {
								FirstPoint.Open ();
								SecondPoint.Open ();
								To.AddID (teleportableTransform.gameObject.GetInstanceID ());
								teleportableObject.AfterTeleport ();
								teleportableObject = null;
								teleportableTransform = null;
								startTeleportationTime = -1;
								
						}
			
				}
		}
	
		void TeleportTo (TeleportPoint From, TeleportPoint To, HippoObject hippoObject)
		{
				// The teleport is skipped for a null component, an object that is not
				// teleportable, or an occupied point.
				if (hippoObject != null && hippoObject is ITeleportable && From.Empty && To.Empty) {
				teleportableObject = (ITeleportable)hippoObject;
						teleportableObject.BeforeTeleport ();
						From.Close ();
						To.Close ();
						this.To = To;
						teleportableTransform = teleportableObject.GetTeleportableObject ();
						startTeleportationTime = Time.time;
						rotationVector = teleportableTransform.rotation.eulerAngles;
						objectScale = teleportableTransform.localScale;
						firstPosition = From.transform.position;
						secondPosition = To.transform.position;
			// The z rotation goes from its start to 480° more at 0.3 s and back at 0.6 s; x and y
			// stay as they were.
			RotationCurve = new AnimationCurve (
				new Keyframe (0, rotationVector.z), 
				new Keyframe (ONE_TELEPORT_PHASE_TIME, ROTATION_DEC + rotationVector.z), 
				new Keyframe (TELEPORT_TIME, rotationVector.z));
			
				}
		}
	
      public override HippoObjectType Type {
			get {
				return HippoObjectType.Teleport;
			}
		}
	
		public override void OnTouched ()
		{
		}
	
		public override Vector3 GetVelocity {
				get {
						return Vector3.zero;
				}
		}
}
