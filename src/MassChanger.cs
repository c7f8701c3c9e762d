/*
 * Estimates a rigidbody mass as a volume taken from a transform's local scale times a density for
 * the material, relative to rock at 1.
 */
using UnityEngine;
public static class MassChanger 
{
		private const float MassScaleFactor = 1500;
	
		private const float WoodDensity = 0.46666667F;
		private const float RockDensity = 1;
		private const float IceDensity = 0.6F;
		private const float IronDensity = 1.53333333F;
	
		public static float CalculateMass (ColliderType Collider, MaterialType Material, Transform transform)
		{
		return CalculateMass (Collider, Material, transform, Vector3.one);
		}
	
		/// <summary>
		/// Each scale axis is divided by the matching ScaleFactor axis; e.g. a box of scale (2,1,1)
		/// with ScaleFactor one gives V 2, so a wood mass of about 0.93.
		/// </summary>
		public static float CalculateMass (ColliderType Collider, MaterialType Material, Transform transform, Vector3 ScaleFactor)
		{
				float V = 0;
				switch (Collider) {
				case ColliderType.Box:
						V = transform.localScale.x * transform.localScale.y * transform.localScale.z / (ScaleFactor.x * ScaleFactor.y * ScaleFactor.z);
						break;
				case ColliderType.Cylinder:
						// Round shapes use x only: the cylinder takes π·x²/4 and the sphere π·x²,
						// so an x of 1 gives 0.785 and 3.14.
						V = transform.localScale.x * transform.localScale.x * Mathf.PI / (4 * ScaleFactor.x *ScaleFactor.x);
						break;
				case ColliderType.Sphere:
						V = Mathf.PI * transform.localScale.x * transform.localScale.x / (ScaleFactor.x *ScaleFactor.x);
						break;
				case ColliderType.Triangle:
						V = transform.localScale.x * transform.localScale.y * transform.localScale.z / (ScaleFactor.x * ScaleFactor.y * ScaleFactor.z);
						break;
				}
				return SetMass (V, Material);
		}
	
		/// <summary>
		/// An unlisted material returns 0, and so does an unlisted collider, whose V stays 0.
		/// </summary>
		private static float SetMass (float V, MaterialType Material)
		{
				switch (Material) {
				case MaterialType.Wood:
						return V * WoodDensity;
				case MaterialType.Ice:
						return V * IceDensity;
				case MaterialType.Iron:
						return V * IronDensity;
				case MaterialType.Rock:
						return V * RockDensity;
				default:
						return 0;
				}
		}


}
