/*
 * Spinner driven by a constant torque of angularSpeed about z, with its spin capped by
 * maxAngularVelocity. Its type comes from the inspector, and touches play the refusal sound.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(ConstantForce))]
[RequireComponent(typeof(HingeJoint))]
public class WindDriven : HippoObject
{
		[SerializeField]
		public HippoObjectType type;
		public float angularSpeed;
		public float maxAngularVelocity = 7;
	
		void Awake ()
		{
				constantForce.torque = new Vector3 (0, 0, angularSpeed);
				rigidbody.maxAngularVelocity = maxAngularVelocity;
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
						return Vector3.zero;
				}
		}
}
