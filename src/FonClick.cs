/*
 * Accepts touch notifications through IOnTouched but does nothing when one arrives.
 */
using UnityEngine;
using Extensions;


public class FonClick : MonoBehaviour, IOnTouched
{
    public  void OnTouched()
    {
    }
}
