/*
 * Declares the object pool contracts: a pool with full and first events and hooks around creating
 * each item, and items that start, stop and report whether they are in use. Two small containers
 * carry an item, or its creation options, to the event handlers.
 */
using Extensions.Collections.Generic;

namespace Extensions.Pool
{
    public delegate void PoolCreatedHandler(object sender, IPoolItemContainer container);
    public delegate void PoolCreatingHandler(object sender, IPoolOptionsContainer container);
    public delegate void PoolEventHandler(object sender, IPoolEvent Event);

    /// <summary>
    /// Пул объектов
    /// </summary>
    public interface IPool
    {
        event PoolEventHandler OnFull;
        event PoolEventHandler OnFirst;
        event PoolCreatedHandler OnCreatedPoolItem;
        event PoolCreatingHandler OnCreatingPoolItem;
        bool Start();
        bool Start(object options);
        int MaxCountOfObjects { get; }
        int CountOfObjects { get; }
    }

    /// <summary>
    /// Элемент пула
    /// </summary>
    public interface IPoolItem
    {
        event PoolEventHandler OnDone;
        event PoolEventHandler OnStart;
        int PoolItemID { get; }
        bool Start();
        bool Start(object options);
        bool Stop();
        bool isUsed { get; }
        /// <summary>
        /// Each item holds its own node of the LinckedList type from
        /// Extensions.Collections.Generic.
        /// </summary>
        LinckedList<IPoolItem>.LinckedListNode Node { get; set; }
    }

    public interface IPoolItemContainer
    {
        IPoolItem Item { get; }
    }

    public interface IPoolOptionsContainer
    {
        /// <summary>
        /// Options is settable, so a handler that receives this container through
        /// PoolCreatingHandler can replace the options.
        /// </summary>
        object Options { get; set; }
    }

    /// <summary>
    /// Событие пула
    /// </summary>
    public interface IPoolEvent
    {
    }
}
