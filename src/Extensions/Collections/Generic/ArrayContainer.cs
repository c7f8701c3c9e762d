/*
 * Wraps a fixed-length array as a Container whose integer keys are array indexes from 0 to
 * Count-1. The count constructors fill every slot up front, calling CreateNew on the base's
 * creater once per index. The params constructor stores the passed array itself, with the empty
 * creater. Lookups, membership checks, the per-item callback and enumeration all read that one
 * array, which is never resized.
 */
using System;
using System.Collections.Generic;

namespace Extensions.Collections.Generic
{
    public class ArrayContainer<ContainerValue> : Container<int, ContainerValue> {

        /// <summary>
        /// Its length fixes Count and the valid key range; slots can be replaced through the
        /// indexer but never added or removed.
        /// </summary>
        private readonly ContainerValue[] array;

        public ArrayContainer(int count) : base(EmptyCreater) {
            array = GenerateNewArray(count);
        }

        public ArrayContainer(int count, IInstanceCreater<ContainerValue> creater) : base(creater) {
            array = GenerateNewArray(count);
        }

        /// <summary>
        /// The array reference is kept, not copied, so writes through the indexer show up in the
        /// caller's array and vice versa; ArrayContainer(a, b) gives Count 2.
        /// </summary>
        public ArrayContainer(params ContainerValue[] Array) : base(EmptyCreater) {
            array = Array;
        }

        /// <summary>
        /// A count of 0 gives an empty array with no CreateNew calls, while a negative count makes
        /// the allocation throw OverflowException.
        /// </summary>
        private ContainerValue[] GenerateNewArray(int count) {
            ContainerValue[] newArray = new ContainerValue[count];
            for(int i = 0; i < newArray.Length; i++) {
                newArray [i] = creater.CreateNew ();
            }
            return newArray;
        }

        /// <summary>
        /// No key check happens here, so an index outside 0..Count-1 throws
        /// IndexOutOfRangeException from the array; call ContainsKey first when unsure.
        /// </summary>
        public override ContainerValue this[int key] {
            get {
                return array [key];
            }
            set {
                array [key] = value;
            }
        }

        public override bool ContainsKey(int key) {
            // True exactly for valid indexes: with Count 3, keys 0, 1 and 2 pass, while -1 and 3
            // fail.
            return (key >= 0 && key < array.Length);
        }

        public override bool ContainsValue(ContainerValue value) {
            for(int i = 0; i < array.Length; i++) {
                // object.Equals treats two nulls as equal and otherwise uses the stored item's
                // Equals, returning at the first match in index order.
                if (object.Equals (array [i], value)) {
                    return true;
                }
            }
            return false;
        }

        public override int Count {
            get {
                return array.Length;
            }
        }

        public override ContainerValue GetValue(int key) {
            return array [key];
        }

        public override void ToUseForAll(Use<ContainerValue> UseHandler) {
            // Invokes the handler once per slot, in index order from 0.
            for(int i = 0; i < array.Length; i++) {
                UseHandler.Invoke (array [i]);
            }
        }

        public override IEnumerator<ContainerValue> GetEnumerator () {
            return new Enumerator (array);
        }

        /// <summary>
        /// Enumerator.
        /// </summary>
        public class Enumerator : System.Collections.IEnumerator ,IDisposable, IEnumerator<ContainerValue>
        {
            /// <summary>
            /// The enumerator.
            /// </summary>
            private readonly System.Collections.IEnumerator enumerator;

            /// <summary>
            /// Initializes a new instance of the <see cref="Extensions.Collections.Generic.ArrayContainer`1.Enumerator"/> class.
            /// </summary>
            /// <param name="collection">Collection.</param>
            public Enumerator (ContainerValue[] collection)
            {
                // The array's non-generic enumerator yields object, so the typed Current below
                // casts each item back.
                enumerator = collection.GetEnumerator ();
            }

            /// <summary>
            /// Current element as object.
            /// </summary>
            object System.Collections.IEnumerator.Current {
                get { return enumerator.Current; }
            }

            /// <summary>
            /// Current enumerator.
            /// </summary>
            public ContainerValue Current {
                get { return (ContainerValue) enumerator.Current; }
            }

            /// <summary>
            /// Moves the next.
            /// </summary>
            /// <returns><c>true</c>, if next was moved, <c>false</c> otherwise.</returns>
            public bool MoveNext()
            {
                return enumerator.MoveNext ();
            }

            /// <summary>
            /// Resets this instance.
            /// </summary>
            public void Reset()
            {
                // Passes through to the array enumerator, which restarts before the first item.
                enumerator.Reset ();
            }

            /// <summary>
            /// Dispose this instance.
            /// </summary>
            public void Dispose()
            {

            }
        }
    }
}
