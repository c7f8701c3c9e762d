/*
 * Editor-only setup for a hinged plank. Outside play mode, each LateUpdate sets mass 1, a z hinge
 * axis and an anchor at hingePosition on local x, and moves the child Cylinder to match.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(HingeJoint))]
[ExecuteInEditMode]
public class WoodWidthFixedPoint : MonoBehaviour
{
		[SerializeField]
		private float hingePosition = -0.4f;
		float mass = 1;
	
		void LateUpdate ()
		{
		if (!Application.isPlaying) {
			rigidbody.mass = mass;
			hingeJoint.axis = Vector3.forward;
			hingeJoint.anchor = new Vector3 (hingePosition, 0, 0);
			Transform Cylinder = this.transform.FindChild ("Cylinder");
			Vector3 V = this.transform.right.normalized;
			// E.g. a scale x of 2 and a hingePosition of -0.4 put the Cylinder 0.8 units along
			// -right from the center.
			Cylinder.position = new Vector3 (
						this.transform.position.x + this.transform.localScale.x * hingePosition * V.x,
						this.transform.position.y + this.transform.localScale.x * hingePosition * V.y,
						this.transform.position.z + this.transform.localScale.x * hingePosition * V.z);
		}
		}
}
