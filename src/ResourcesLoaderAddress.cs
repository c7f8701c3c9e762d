using UnityEngine;


/// <summary>
/// Тип объекта
/// </summary>
public enum ObjectType
{
    /// <summary>
    /// Без объекта
    /// </summary>
    Empty,

    /// <summary>
    /// Красный смайл
    /// </summary>
    Red,

    /// <summary>
    /// Гиппозаур
    /// </summary>
    Hippo
}

/// <summary>
/// Тип материала
/// </summary>
public enum MaterialType
{
    /// <summary>
    /// Лед
    /// </summary>
    Iron,

    /// <summary>
    /// Дерево
    /// </summary>
    Wood,

    /// <summary>
    /// Снег
    /// </summary>
    Ice,

    /// <summary>
    /// Камень
    /// </summary>
    Rock
}

/// <summary>
/// Тип кооллайдера
/// </summary>
public enum ColliderType
{
    /// <summary>
    /// Прямоугольный паралелепипед
    /// </summary>
    Box = 0,

    /// <summary>
    /// Цилиндр
    /// </summary>
    Cylinder,

    /// <summary>
    /// Прямоугольный треугольник
    /// </summary>
    Triangle,

    /// <summary>
    /// Сфера
    /// </summary>
    Sphere
}

/// <summary>
/// The *Start and *End entries are range markers, so a group check is a comparison such as between
/// RockAllStart and RockAllEnd; new items must go between the markers of their group.
/// </summary>
public enum HippoObjectType
{
    Hippo,
    Red,
    House,
    Ice,
    Kernel,

    RockAllStart,
    CylinderRock,
    SquaredRock,
    TriangleRock,
    RockAllEnd,

    Cage,

    GrassAllStart,

    GrassAllStartStatic,
    CylinderGrassStatic,
    SquaredGrassStatic,
    TriangleGrassStatic,
    RectangleGrassBigStatic,
    RectangleGrassNormalStatic,
    RectangleGrassSmallStatic,
    GrassAllEndStatic,

    GrassAllStartDest,
    CylinderGrass,
    SquaredGrass,
    TriangleGrass,
    RectangleGrassBig,
    RectangleGrassNormal,
    RectangleGrassSmall,
    GrassAllEndDest,

    /// <summary>
    /// GrassAllEnd closes both the static and the destructible grass sub-ranges.
    /// </summary>
    GrassAllEnd,


    WindDrivenAllStart,


    WindDriven,
    WindDriven4,
    WindDrivenMini,
    WindDriven4Mini,

    WindDrivenAllEnd,

    WoodAllStart,

    WoodAllRigidStart,
    WoodBig,
    WoodSmall,
    WoodStandart,
    WoodAllRigidEnd,

    WoodAllWithFixedPointStart,
    WoodBigWithFixedPoint,
    WoodStandartWithFixedPoint,
    WoodSmallWithFixedPoint,
    WoodAllWithFixedPointEnd,

    WoodAllEnd,

    Spring,

    Bomb,

    Teleport,
    TeleportPoint
}
