/*
 * Teleport contract: hooks before and after, and the Transform to move.
 */
using UnityEngine;

public interface ITeleportable
{
    void BeforeTeleport();
    void AfterTeleport();
    Transform GetTeleportableObject();
}
