/*
 * Pools several audio sources in a doubly linked list from First to Last, with First as the one
 * that plays. Setters push values to every source and getters read First only. NextAudio rotates
 * an idle source to the front when First is busy, so overlapping sounds use separate sources.
 */
using UnityEngine;
using Extensions.Audio;
using Extensions.Collections.Generic;



namespace Extensions.Audio
{
	public class AudioPool:IAudioSource
	{
		protected class  AudioSourceItem
		{
			public AudioSourceItem Next;
			public AudioSourceItem Prev;
			public IAudioSource Current;
			/// <summary>
			/// IDs come from one static counter shared by every pool, starting at 1.
			/// </summary>
			public int ID = COUND++;
			
			public AudioSourceItem (AudioSourceItem next, AudioSourceItem prev, IAudioSource cur)
			{
				Next = next;
				Prev = prev;
				Current = cur;
				
				
			}
			public static int COUND = 1;
			
		}
		
		private AudioSourceItem First;
		private AudioSourceItem Last;
			
		/// <summary>
		/// count is raised to at least 3. The given source heads the list and count-1 more come
		/// from the creator, so a count of 5 means 4 new sources.
		/// </summary>
		public AudioPool (int count, IAudioSource source,IInstanceCreater<IAudioSource> obj)
		{
			count = Mathf.Max (3, count);
			First = Last = new AudioSourceItem (null, null, source);
					
			for (int i=1; i<count; i++) {
				Last.Next = new AudioSourceItem (null, Last, obj.CreateNew ());
				Last = Last.Next;
			}
		}
		
		public bool isPlaying {
			get {
				return First.Current.isPlaying;
			}
		}
		
		public bool loop {
			get {
				return First.Current.loop;
			}
			set {
				
				for (AudioSourceItem i=First; i!=null; i=i.Next)
					i.Current.loop = value;
			}
		}

		public bool playOnAwake {
			get {
				return First.Current.playOnAwake;
			}
			set {
				for (AudioSourceItem i=First; i!=null; i=i.Next)
					i.Current.playOnAwake = value;
			}
		}
		
		public IAudioClip clip {
			get {
				return First.Current.clip;
			}
			set {
				
				// If every source is busy, NextAudio leaves First playing and the new clip is
				// dropped.
				if (First.Current.isPlaying)
					NextAudio ();
				if (!First.Current.isPlaying) {
					First.Current.clip = value;
				
				}
			}
		}
		
		public AudioSource Original {
			get {
				return First.Current.Original;
			}
		}
		
		public float volume {
			get {
				return First.Current.volume;
			}
			set {
				for (AudioSourceItem i=First; i!=null; i=i.Next)
					i.Current.volume = value;
			}
		}
		
		public void Pause ()
		{
			for (AudioSourceItem i=First; i!=null; i=i.Next)
					i.Current.Pause ();
		}
		
		public void Stop ()
		{
			for (AudioSourceItem i=First; i!=null; i=i.Next)
					i.Current.Stop ();
		}
		
		public IAudioSource Play ()
		{
			// Play never rotates: it returns null while First is playing.
			if (!First.Current.isPlaying) {
				First.Current.Play ();
				return First.Current;
			}
			return null;
		}
		
		public IAudioSource PlayOneShot (AudioClip clip)
		{
			if (First.Current.isPlaying)
				NextAudio ();
			if (!First.Current.isPlaying) {
				First.Current.PlayOneShot (clip);
				return First.Current;
			}
			return null;
		}
			
		/// <summary>
		/// Makes the first idle source in list order the head and keeps the cyclic order; e.g.
		/// A,B,C with A busy and B idle becomes B,C,A.
		/// </summary>
		private void NextAudio ()
		{
			if (First.Current.isPlaying) {
				var i = First.Next;
				// The loop stops before Last and leaves i on Last, which is tested below.
				for (; i.Next!=null; i=i.Next) {
					if (!i.Current.isPlaying) {
						Last.Next = First;
						First.Prev = Last;
						i.Prev.Next = null;
						Last = i.Prev;
						
						i.Prev = null;
						First = i;
						return;
					}
				}
				if (!i.Current.isPlaying) {
					i.Next = First;
					First.Prev = i;
					Last = i.Prev;
					i.Prev = null;
					Last.Next = null;
					First = i;
				}
			} else {
				
				// With First idle, the head moves to the tail.
				Last.Next = First;
				First.Prev = Last;
				First = First.Next;
				First.Prev = null;
				Last = Last.Next;
				Last.Next = null;
				
				
			}
		}
	}
}
