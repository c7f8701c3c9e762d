/*
 * Records the squared speeds of the ice and of the entering body, using 0 for a body without a
 * Rigidbody, for Ice to check on collision.
 */
using UnityEngine;

public class IceTrigger : MonoBehaviour
{
	public float LastIceVelocity;
		public float LastOtherVelocity;
		public Rigidbody Ice;
	
		void OnTriggerEnter (Collider col)
		{
				LastIceVelocity = Ice.velocity.sqrMagnitude;
				LastOtherVelocity = col.rigidbody != null ? col.rigidbody.velocity.sqrMagnitude : 0;
		}
}
