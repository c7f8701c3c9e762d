/*
 * Container keyed by an int-based enum, storing values in an array indexed by each key's numeric
 * value. The array spans zero to the enum's largest value, and a null slot counts as absent, so a
 * read of an empty slot fills it through the creator. The enumerator walks the enum's declared
 * values in EnumValues order and reads through the indexer, so enumeration can also create values.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Extensions.Collections.Generic
{
	public class EnumContainer <ContainerKey, ContainerValue> : Container <ContainerKey, ContainerValue>
		where ContainerKey : IComparable, IFormattable, IConvertible
	{
		private ContainerValue[] collection;

		public EnumContainer () : base(Container<ContainerKey, ContainerValue>.EmptyCreater) {
			ConstructorCall();
		}
	
		public EnumContainer (IInstanceCreater <ContainerValue> creater) : base (creater) {
			ConstructorCall();
		}

		private void ConstructorCall()
		{
			// Length is the largest enum value plus one: for an enum {A = 0, B = 3} there are 4
			// slots, and keys must lie in 0..MAX_INT.
			collection = new ContainerValue[EnumValues<ContainerKey>.MAX_INT + 1];
		}
		
		public override ContainerValue this[ContainerKey key]
		{ 
			get
			{
				// Unboxing to int works only when the enum's underlying type is int; any other
				// underlying type throws InvalidCastException.
				int index = (int) (object) key;
				if(!ContainsKey(index)){
					if(creater!=null){
						collection[index] = creater.CreateNew();
					}
					else{
						return default (ContainerValue);
					}
				}
				return collection[index];
			}
			set
			{
				collection[(int) (object) key] = value;
			}
		}

		public override bool ContainsKey (ContainerKey key)
		{
			return ContainsKey ((int) (object) key);
		}

		private bool ContainsKey (int index)
		{
			// For a value-type ContainerValue this comparison is always true, so every slot counts
			// as present and the creator is never called.
			if (collection [index] != null) {
				return true;
			}
			return false;
		}

		public override bool ContainsValue (ContainerValue value)
		{
			for (int i = 0; i < collection.Length; i++) {
				if(object.Equals(collection[i], value)){
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Reports array length, empty slots included: the {A = 0, B = 3} enum gives 4, not 2.
		/// </summary>
		public override int Count {
			get {
				return collection.Length;
			}
		}

		public override ContainerValue GetValue (ContainerKey key)
		{
			return collection[(int) (object) key];
		}

		/// <summary>
		/// Passes every slot in index order, null ones and unused numbers included.
		/// </summary>
		public override void ToUseForAll(Use <ContainerValue> UsePredicate)
		{
			foreach (var item in collection) {
				UsePredicate (item);
			}
		}

		public override IEnumerator <ContainerValue> GetEnumerator ()
		{
			return new Enumerator (this);
		}

		public class Enumerator : IEnumerator <ContainerValue>
		{
			private List <ContainerKey> List;
			private EnumContainer <ContainerKey, ContainerValue> collection;
			private int index = -1;


			public Enumerator(EnumContainer<ContainerKey, ContainerValue> collection)
			{
				List = EnumValues<ContainerKey>.LIST;
				this.collection = collection;
			}

			object IEnumerator.Current {
				get {
					// Before the first MoveNext, Current is default.
					if(index == -1){
						return default (ContainerValue);
					}
					return collection[List[index]];
				}
			}
			
			public ContainerValue Current {
				get {
					if(index == -1){
						return default (ContainerValue);
					}
					// Reads through the indexer, so an absent key gets a created value during
					// enumeration.
					return collection[List[index]];
				}
			}
			
			/// <summary>
			/// Drops references only; there is nothing to release.
			/// </summary>
			public void Dispose ()
			{
				collection = null;
				List = null;
			}
			
			public bool MoveNext()
			{
				index ++;
				if (index == List.Count)
					return false;
				return true;
			}
			
			public void Reset()
			{
				index = -1;
			}
		}
	}
}
