using UnityEngine;

/// <summary>
/// A rope in the level: its segments hang under this object, and the joint at its start holds the
/// body that hangs on it.
/// </summary>
public class Rope2D : MonoBehaviour
{
    public HingeJoint StartJoint;

    /// <summary>
    /// Breaks the joint that holds the body at the rope's start.
    /// </summary>
    public void BreakStartJoint()
    {
        Object.Destroy(StartJoint);
    }

    /// <summary>
    /// Takes the rope out of the scene.
    /// </summary>
    public void Destroy()
    {
        Object.Destroy(gameObject);
    }
}
