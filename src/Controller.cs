using UnityEngine;
using Extensions.ParticleSystem;
using Extensions.Collections.Generic;
using Extensions.Resources;
using Extensions.Resources.Interfaces;

/// <summary>
/// Режим системы частиц
/// </summary>
public enum ParticleModeType
{
    /// <summary>
    /// _All is -1 so that the real modes keep the values 0 and 1.
    /// </summary>
    _All = -1,
    /// <summary>
    /// Для телефоном с характеристиками не меньше, чем у 4-го айфона
    /// </summary>
    _4G_And_Better,

    /// <summary>
    /// Для телефоном с характеристиками не ниже, чем у 3-го айфона
    /// </summary>
    _3G
}

/// <summary>
/// Тип частиц
/// </summary>
public enum ParticleType
{
    House,
    Ice,
    Kernel,
    Background,
    Red,
    Wood,
    GameWin,
    GameOver,
    Grass,
    Cage
}


/// <summary>
/// Each value is a key into MyTextureResources; the order of the values is free unless saved data
/// relies on them.
/// </summary>
public enum TextureType
{
    StartScreen,

    Help_01,
    Help_02,

    LevelMap_01,
    LevelMap_02,
    LevelMap_03,
    LevelMap_04,

    //InGame
    GamePauseButton,

    GameMenu,

    GameOver,
    GameComplete,

    _3G_Effect,

    BG_01_01,
    BG_01_02,

    BG_02_01,
    BG_02_02,

    BG_03_01,
    BG_03_02,


    /// <summary>
    /// PlayWithWindow loads these four together with PlayWith and releases them when it hides.
    /// </summary>
    Hippo_Boy,
    Hippo_Girl,
    Hippo_BoyActive,
    Hippo_GirlActive,

    PlayWith,

    BG_04_01,
    BG_04_02,

    LevelMap_05,

    Elements_01,
    Elements_02
}
