/*
 * Doubly linked list whose nodes record the list that made them, so callers can keep a node and
 * later remove it or move it to either end without a search. Each list takes an ID from a static
 * counter, and Remove, MoveToLast and MoveToFirst act only on a node that is not flagged removed
 * and whose owner has this list's ID. AddLast and AddFirst create every owned node and clear its
 * removed flag, and Count changes only on add and remove.
 */
namespace Extensions.Collections.Generic
{
	public class LinckedList <T>
	{
		public class LinckedListNode
		{
			readonly LinckedList <T> container;
			
			public LinckedListNode Next;
			public LinckedListNode Prev;
			public T Current;
			/// <summary>
			/// Starts true and only Add_Last and Add_First clear it, so a node built with the
			/// public constructor is rejected before its null Container is read, unless this public
			/// field is changed.
			/// </summary>
			public bool removed = true;

			public LinckedListNode (LinckedListNode Next, LinckedListNode Prev, T Current)
			{
				this.Current = Current;
				this.Next = Next;
				this.Prev = Prev;
			}

			internal LinckedListNode (LinckedListNode Next, LinckedListNode Prev, T Current, LinckedList <T> container)
			{
				this.Current = Current;
				this.Next = Next;
				this.Prev = Prev;
				this.container = container;
			}
						
			public LinckedList <T> Container
			{
				get
				{
					return container;
				}
			}
		}

		private int count;
		private readonly int ListID;
		private LinckedListNode first;
		private LinckedListNode last ;
		/// <summary>
		/// Static in a generic class, so IDs are counted separately for each element type.
		/// </summary>
		private static int LIST_COUNT = 0;

		public LinckedList ()
		{
			ListID = LIST_COUNT++;
		}

		public bool Remove(LinckedListNode node)
		{
			if (!node.removed && node.Container.ListID == this.ListID) {
				this.count--;
				// A node with no neighbours is the only one, so the list becomes empty.
				if(node.Prev == null && node.Next == null){
					this.first = this.last = null;
				}
				else if(node.Prev == null){
					first = node.Next;
					first.Prev = null;
					node.Next = node.Prev = null;
				}
				else if(node.Next == null){
					// The node is the last one here, so stepping last back one node unlinks it.
					last = last.Prev;
					last.Next = null;
					node.Next = node.Prev = null;
				}
				else{
					node.Prev.Next = node.Next;
					node.Next.Prev = node.Prev;
					node.Next = node.Prev = null;
				}
				// Marking the node stops a second Remove from decrementing count again.
				node.removed = true;				
				return true;
			}
			return false;
		}

		public LinckedListNode AddLast(T value)
		{
			return Add_Last (new LinckedListNode (null, null, value, this));
		}

		public LinckedListNode AddFirst(T value)
		{
			return Add_First (new LinckedListNode (null, null, value, this));
		}
		
		/// <summary>
		/// Returns true only when the node is already last, the only node included; a performed
		/// move and a rejected node both return false.
		/// </summary>
		public bool MoveToLast(LinckedListNode node)
		{
			if (!node.removed && node.Container.ListID == this.ListID) {
				if(node.Next == null){
					return true;
				}
				// The node is first but not last, so first advances before the node is appended.
				if(node.Prev == null){
					this.first = node.Next;
					first.Prev = node.Next = null;
					node.Prev = last;
					last.Next = node;
					last = node;
				}
				else{
					node.Prev.Next = node.Next;
					node.Next.Prev = node.Prev;
					node.Prev = last;
					node.Next = null;
					last.Next = node;
					last = node;
				}
			}
			return false;
		}

		public bool MoveToFirst(LinckedListNode node)
		{
			if (!node.removed && node.Container.ListID == this.ListID) {
				if(node.Prev == null){
					return true;
				}
				// The node is last but not first, so last steps back before the node is put in
				// front.
				if(node.Next == null){
					last = node.Prev;
					last.Next = node.Prev = null;
					node.Next = first;
					first.Prev = node;
					first = node;
				}
				else{
					node.Prev.Next = node.Next;
					node.Next.Prev = node.Prev;
					node.Prev = null;
					node.Next = first;
					first.Prev = node;
					first = node;
				}
			}
			return false;
		}

		private LinckedListNode Add_Last (LinckedListNode node)
		{
			// On an empty list the node becomes both first and last.
			if(last == null){
				first = last = node;
			}
			else{
				node.Prev = last;
				last.Next = node;
				last = node;
			}
			node.removed = false;
			this.count++;
			return node;
		}

		private LinckedListNode Add_First (LinckedListNode node)
		{
			if(first == null){
				first = last = node;
			}
			else{
				node.Next = first;
				first.Prev = node;
				first = node;
			}
			node.removed = false;
			this.count++;
			return node;
		}

		public LinckedListNode First {
			get {
				return this.first;
			}
		}

		public LinckedListNode Last {
			get {
				return this.last;
			}
		}

		public int Count {
			get {
				return count;
			}
		}
	}
}
