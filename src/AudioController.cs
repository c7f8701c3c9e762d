/*
 * Unity component that builds a new AudioPlayer on each GetAudioPlayer call, bound to this
 * component's game object and to the given container of playback modes.
 */
using UnityEngine;
using Extensions.Audio;
using Extensions.Collections.Generic;
using System;

public class AudioController : MonoBehaviour
{
	public AudioPlayer<ModeType, SourceType, ClipType> GetAudioPlayer<ModeType, SourceType, ClipType> (IContainer<ModeType, IAudioPlayerMode<ModeType, ClipType>> container) where ModeType:IComparable,IFormattable,IConvertible where SourceType:IComparable,IFormattable,IConvertible where ClipType:IComparable,IFormattable,IConvertible
		{
				return new AudioPlayer<ModeType, SourceType, ClipType> (gameObject, container);
		}
}
