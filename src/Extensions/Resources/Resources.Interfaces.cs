using UnityEngine;
using Extensions.Collections.Generic;
using Extensions.ExScreen;

namespace Extensions.Resources
{
    /// <summary>
    /// Объект, отдающий ресурс
    /// </summary>
    public interface IObjectGetter<ContainValue>
    {
        ContainValue Object { get; }
    }
}

namespace Extensions.Resources.Audio
{
    /// <summary>
    /// Звуковой клип, выбираемый случайно
    /// </summary>
    public interface IAudioClipRandomly
    {
        string Address { get; }
    }
}

namespace Extensions.Resources.Interfaces
{
    /// <summary>
    /// Компонент ресурса
    /// </summary>
    public interface IResourceComponent<ContainValue> : IObjectGetter<ContainValue>
    {
        string Address { get; }
        /// <summary>
        /// Frees the loaded asset; Reload loads it again from Address.
        /// </summary>
        bool Destroy();
        void Reload();
    }

    /// <summary>
    /// Компонент ресурса, хранящий список значений
    /// </summary>
    public interface IResourceComponentList<ContainerType, ContainerKey, ContainerValue> : IResourceComponent<ContainerValue>
        where ContainerType : IContainer<ContainerKey, ContainerValue>
    {
        ContainerType Container { get; }
        ContainerValue this[ContainerKey key] { get; }
    }

    /// <summary>
    /// Хранилище ресурсов
    /// </summary>
    public interface IResources<ContainKey, ContainValue>
    {
        ContainValue this[ContainKey key] { get; }
        /// <summary>
        /// Array overload: results come back in the same order as the keys, as PlayWithWindow
        /// relies on for idle and active textures.
        /// </summary>
        ContainValue[] this[ContainKey[] keys] { get; }
        bool DestroyAll();
        /// <summary>
        /// Releases one key; PlayWithWindow follows this with UnloadUnusedResources.
        /// </summary>
        bool Destroy(ContainKey key);
    }
}

namespace Extensions.Resources.Levels.Interfaces
{
    /// <summary>
    /// Ресурсы этапа: его уровни в папке этапа
    /// </summary>
    public interface IStageResourcesComponent
    {
        string Address { get; }
        ILevelResourceComponent this[int level] { get; }
        bool Destroy();
    }

    /// <summary>
    /// Компонент ресурсов уровня
    /// </summary>
    public interface ILevelResourceComponent : Extensions.Resources.Interfaces.IResourceComponent<Transform>
    {
        /// <summary>
        /// Set only, by the stage that owns this component.
        /// </summary>
        IStageResourcesComponent Parrent { set; }
    }
}

namespace Extensions.Resources.Textures
{
    /// <summary>
    /// Текстура, индексируемая форматом экрана
    /// </summary>
    public interface IScreenIndexableTexture
    {
        /// <summary>
        /// A texture variant for each screen format; each variant is itself indexable, so nesting
        /// is possible.
        /// </summary>
        ITextureResolutionItem this[ScreenFormat key] { get; }
    }

    /// <summary>
    /// Текстура для конкретного формата экрана
    /// </summary>
    public interface ITextureResolutionItem : IScreenIndexableTexture
    {
        ScreenFormat Format { get; }
        Texture Texture { get; }
        TextureSize Size { get; }
    }
}
