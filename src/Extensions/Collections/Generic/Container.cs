/*
 * Abstract base for keyed containers that keeps an instance creator, which subclasses call to fill
 * a key that is read while absent. The shared EmptyCreater yields the default value, so with it an
 * absent-key read produces default instead of a new object. Subclasses supply storage, lookup,
 * iteration and ToUseForAll.
 */
using System.Collections.Generic;
using System.Collections;

namespace Extensions.Collections.Generic
{
	public abstract class Container <ContainerKey, ContainerValue> : IEnumerable, IContainer <ContainerKey, ContainerValue>
	{
		/// <summary>
		/// Static, so each closed generic type shares one empty creator instance.
		/// </summary>
		private static readonly IInstanceCreater <ContainerValue> emptyCreater = new EmptyInstanceCreater ();
		protected readonly IInstanceCreater <ContainerValue> creater;

		public Container (IInstanceCreater <ContainerValue> typeCreater)
		{
			creater = typeCreater;
		}

		/// <summary>
		/// In the subclasses, a get on an absent key runs the creator first, so reading can change
		/// the contents.
		/// </summary>
		public abstract ContainerValue this[ContainerKey key]{ get; set; }

		public abstract bool ContainsKey (ContainerKey key);

		public abstract bool ContainsValue (ContainerValue value);

		public abstract int Count {
			get;
		}

		public abstract ContainerValue GetValue (ContainerKey key);

		public abstract void ToUseForAll (Use <ContainerValue> UseHandler);

		public abstract IEnumerator <ContainerValue> GetEnumerator ();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator ();
		}

		public IInstanceCreater <ContainerValue> InstanceCreater {
			get {
				return this.creater;
			}
		}

		public static IInstanceCreater<ContainerValue> EmptyCreater
		{
			get
			{
				return emptyCreater;
			}
		}

		/// <summary>
		/// Returns default for both overloads: null for reference types, zero values for value
		/// types.
		/// </summary>
		private class EmptyInstanceCreater : IInstanceCreater <ContainerValue>
		{
			public EmptyInstanceCreater (){}

			public ContainerValue CreateNew ()
			{
				return default (ContainerValue);
			}

			public ContainerValue CreateNew (object initializeData)
			{
				return default (ContainerValue);
			}
		}
	}
}
