/*
 * Touch handler that only plays the refusal sound.
 */
using UnityEngine;
using Extensions;

public class NoOnClick : MonoBehaviour, IOnTouched
{
 public void OnTouched ()
		{
	Main.Player.PlaySound (SourceType.Elements, ClipType.No);
		}
}
