/*
 * Declares a keyed container of values that can also be enumerated, and a factory interface that
 * creates values. A container exposes its factory through InstanceCreater and runs a Use delegate
 * over its values through ToUseForAll.
 */
using System;
using System.Collections.Generic;

namespace Extensions.Collections.Generic
{
    /// <summary>
    /// Интерфейс выполнения действия
    /// </summary>
    public delegate void Use<ContainerValue>(ContainerValue val);

    /// <summary>
    /// Контейнер значений
    /// </summary>
    public interface IContainer<ContainerKey, ContainerValue> : IEnumerable<ContainerValue>
    {
        ContainerValue this[ContainerKey key] { get; set; }
        ContainerValue GetValue(ContainerKey key);
        IInstanceCreater<ContainerValue> InstanceCreater { get; }
        bool ContainsKey(ContainerKey key);
        bool ContainsValue(ContainerValue value);
        void ToUseForAll(Use<ContainerValue> UseHandler);
        int Count { get; }
    }

    /// <summary>
    /// Создатель экземпляров
    /// </summary>
    public interface IInstanceCreater<Type>
    {
        Type CreateNew();
        /// <summary>
        /// The setup data is typed as object, so its shape depends on the implementation.
        /// </summary>
        Type CreateNew(object initializeData);
    }
}
