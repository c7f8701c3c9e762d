/*
 * Deactivates anything that enters this trigger; a hippo first plays the fall-out sound and ends
 * the game.
 */
using UnityEngine;

public class DestroyOnFall : MonoBehaviour {

	private void OnTriggerEnter(Collider col) {
		if (col.gameObject.GetComponent<Hippo>() != null) {
			Main.Player.PlaySound(SourceType.GUI, ClipType.GameOverFallOut);
			Main.game_Over();
			col.gameObject.SetActiveRecursively(false);
		} else {
			col.gameObject.SetActiveRecursively(false);
		}
	}
	
}
