/*
 * Keeps two doubly linked lists of window nodes. The pool holds the windows currently shown and is
 * walked by the host each frame, while the all-windows list holds every constructed window and is
 * walked on screen resize. Nodes carry their own links and a removed flag, so a node's links serve
 * one list, and Window gives each window a separate node for each list. Removal clears a node's
 * links, which is why the host reads Next before calling into a window.
 */
namespace Extensions.Windows
{
    /// <summary>
    /// Обертка для окон которые должны быть обработаны в Update
    /// </summary>
    public static class WindowsPool
    {
        private static WindowsListNode First;
        private static WindowsListNode Last;
        /// <summary>
        /// Number of linked nodes, raised by each add and lowered by each removal that takes
        /// effect.
        /// </summary>
        private static int count = 0;

        public static void Add_Last(WindowsListNode window)
        {
            // Adding expects a node whose links are null, as a new or removed node has; the
            // appended node's Next is not reset here.
            if (Last == null)
                First = Last = window;
            else
            {
                window.Prev = Last;
                Last.Next = window;
                Last = window;
            }
            window.removed = false;
            ++count;
        }

        public static void Add_First(WindowsListNode window)
        {
            if (First == null)
                First = Last = window;
            else
            {
                window.Next = First;
                First.Prev = window;
                First = window;
            }
            window.removed = false;
            ++count;
        }

        public static bool Remove(WindowsListNode node)
        {
            // A node already flagged removed returns false, so removing it twice does nothing.
            if (!node.removed)
            {
                --count;
                // A node in the list with no links is the only node, so both ends are cleared.
                if (node.Prev == null && node.Next == null)
                {
                    Last = null;
                    First = null;
                }
                else
                {
                    if (node.Prev == null)
                    {
                        First = node.Next;
                        First.Prev = null;
                        node.Prev = (node.Next = null);
                    }
                    else if (node.Next == null)
                    {
                        // For a tail node, Last.Prev is the node's own Prev.
                        Last = Last.Prev;
                        Last.Next = null;
                        node.Prev = (node.Next = null);
                    }
                    else
                    {
                        // Middle case example: for A <-> B <-> C, removing B links A to C both
                        // ways and clears B's links.
                        node.Prev.Next = node.Next;
                        node.Next.Prev = node.Prev;
                        node.Prev = (node.Next = null);
                    }
                }
                node.removed = true;
                return true;
            }
            return false;
        }

        public static WindowsListNode GetFirst
        {
            get { return First; }
        }
    }

    /// <summary>
    /// Window's constructor appends every constructed window here, and the resize broadcast walks
    /// it.
    /// </summary>
    public static class WindowsAll
    {
        private static WindowsListNode First;
        private static WindowsListNode Last;
        private static int count = 0;

        public static void Add_Last(WindowsListNode window)
        {
            if (Last == null)
                First = Last = window;
            else
            {
                window.Prev = Last;
                Last.Next = window;
                Last = window;
            }
            window.removed = false;
        }

        public static void Add_First(WindowsListNode window)
        {
            if (First == null)
                First = Last = window;
            else
            {
                window.Next = First;
                First.Prev = window;
                First = window;
            }
            window.removed = false;
        }

        public static bool Remove(WindowsListNode node)
        {
            if (!node.removed)
            {
                --count;
                if (node.Prev == null && node.Next == null)
                {
                    Last = null;
                    First = null;
                }
                else
                {
                    if (node.Prev == null)
                    {
                        First = node.Next;
                        First.Prev = null;
                        node.Prev = (node.Next = null);
                    }
                    else if (node.Next == null)
                    {
                        Last = Last.Prev;
                        Last.Next = null;
                        node.Prev = (node.Next = null);
                    }
                    else
                    {
                        node.Prev.Next = node.Next;
                        node.Next.Prev = node.Prev;
                        node.Prev = (node.Next = null);
                    }
                }
                node.removed = true;
                return true;
            }
            return false;
        }

        public static WindowsListNode GetFirst
        {
            get { return First; }
        }
    }

    public class WindowsListNode
    {
        public WindowsListNode Next;
        public WindowsListNode Prev;
        public Window Current;

        /// <summary>
        /// True means the node is in no list; adds set it to false and Remove sets it back.
        /// </summary>
        public bool removed = true;

        public WindowsListNode(WindowsListNode Next, WindowsListNode Prev, Window Current)
        {
            this.Current = Current;
            this.Next = Next;
            this.Prev = Prev;
        }
    }
}
