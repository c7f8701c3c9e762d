/*
 * Teleport endpoint that tracks the instance IDs of colliders inside its trigger and reports each
 * entering object through OnObjectEnter; Empty is true when no ID is held.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeleportPoint : HippoObject
{
		public delegate void TeleportEventHandler (HippoObject hippoObject);
		public event TeleportEventHandler OnObjectEnter;
		
		readonly private HashSet<int> TriggerContain = new HashSet<int> ();
	
		public void Close ()
		{
				// Close turns the trigger into a solid collider; Open restores it and forgets
				// every ID.
				collider.isTrigger = false;
		}
	
		public void Open ()
		{
				collider.isTrigger = true;
				TriggerContain.Clear ();
		}
	
		public void AddID (int ID)
		{
		TriggerContain.Add (ID);	
		}

		void OnTriggerEnter (Collider collider)
		{
				// The handler runs before this ID is added, so Empty then counts only objects
				// already inside. GetComponent gives null for an object that is not a HippoObject.
				if (OnObjectEnter != null) {
						OnObjectEnter (collider.GetComponent<HippoObject> ());
				}
		TriggerContain.Add (collider.gameObject.GetInstanceID ());
		}
	
		void OnTriggerExit (Collider collider)
		{
			TriggerContain.Remove (collider.gameObject.GetInstanceID ());
		}
	
		public bool Empty {
				get {
						return TriggerContain.Count == 0;
				}
		}
	
        public override HippoObjectType Type {
			get {
				return HippoObjectType.TeleportPoint;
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
