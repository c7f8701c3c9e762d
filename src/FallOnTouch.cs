/*
 * Keeps a rigidbody still until touched, then hands it to gravity and physics; the inspector Mass
 * is applied at Awake.
 */
using UnityEngine;
using Extensions;

[RequireComponent(typeof(Rigidbody))]
public class FallOnTouch : MonoBehaviour, IOnTouched {

    private Rigidbody rgBody;
    public float Mass = 1.0f;

    private void Awake()
    {
        rgBody = rigidbody;
        rgBody.mass = Mass;
    }

    public void OnTouched()
    {
            rgBody.useGravity = true;
            rgBody.isKinematic = false;
    }
}
