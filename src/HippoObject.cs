/*
 * Base for level objects: each reports its kind and velocity and handles touches, and subclasses
 * share two static materials.
 */
using UnityEngine;
using Extensions;

public abstract class HippoObject : MonoBehaviour, IOnTouched, IVelocityGetable {

	public abstract HippoObjectType Type { get; }

	public abstract void OnTouched();

	public abstract Vector3 GetVelocity { get; }

	protected static Material TextureMaterial_01;

	protected static Material TextureMaterial_02;
}
