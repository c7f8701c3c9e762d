/*
 * Container backed by a Dictionary. Reading an absent key stores the creator's result under it and
 * returns that result, so reads can add entries and grow Count. Enumeration and ToUseForAll walk
 * the dictionary's values.
 */
using System.Collections.Generic;
using System.Collections;

namespace Extensions.Collections.Generic
{
	public class DictionaryContainer <ContainerKey, ContainerValue> : Container <ContainerKey, ContainerValue>
	{
		private readonly Dictionary<ContainerKey, ContainerValue> collection = new Dictionary<ContainerKey, ContainerValue> ();

		/// <summary>
		/// With EmptyCreater, reading an absent key inserts default under it, so ContainsKey is
		/// true afterwards and Count grows by one.
		/// </summary>
		public DictionaryContainer () : base (EmptyCreater) {}

		public DictionaryContainer (IInstanceCreater <ContainerValue> typeCreater) : base (typeCreater) {}

		public override ContainerValue this[ContainerKey key]
		{
			get
			{
				if (!ContainsKey (key)) {
					// The creator is null only when null was passed to the second constructor;
					// then a missing key returns default and stores nothing.
					if(creater!=null){
						collection[key] = creater.CreateNew();
					}
					else{
						return default (ContainerValue);
					}
				}
				return collection[key];
			}
			set
			{
				collection[key] = value;
			}
		}

		public override bool ContainsKey (ContainerKey key)
		{
			return collection.ContainsKey (key);
		}

		public override bool ContainsValue (ContainerValue value)
		{
			return collection.ContainsValue (value);
		}

		public override int Count {
			get {
				return collection.Count;
			}
		}

		/// <summary>
		/// Bypasses the creator; Dictionary throws KeyNotFoundException for an absent key.
		/// </summary>
		public override ContainerValue GetValue (ContainerKey key)
		{
			return collection[key];
		}

		public override void ToUseForAll(Use <ContainerValue> UsePredicate)
		{
			foreach (var item in collection.Values) {
				UsePredicate (item);
			}
		}

		public override IEnumerator <ContainerValue> GetEnumerator ()
		{
			return new Enumerator (this);
		}

		/// <summary>
		/// Thin wrapper over the dictionary's value enumerator; every member forwards to it.
		/// </summary>
		public class Enumerator : IEnumerator <ContainerValue>
		{
			readonly IEnumerator <ContainerValue> enumerator;

			public Enumerator(DictionaryContainer<ContainerKey, ContainerValue> collection)
			{
				enumerator = collection.collection.Values.GetEnumerator ();
			}

			object IEnumerator.Current {
				get {
					return enumerator.Current;
				}
			}
			
			public ContainerValue Current {
				get {
					return enumerator.Current;
				}
			}
			
			public void Dispose ()
			{
				enumerator.Dispose ();
			}
			
			public bool MoveNext()
			{
				return enumerator.MoveNext ();
			}
			
			public void Reset()
			{
				enumerator.Reset ();
			}
		}
	}
}
