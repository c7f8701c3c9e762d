using UnityEngine;

using Extensions.Audio;
using Extensions.Pool;
using Extensions.Resources.Audio;
using Extensions.Collections.Generic;

/// <summary>
/// Режим плеера для звуков
/// </summary>
public enum AudioModeType
{
    /// <summary>
    /// Для телефоном с характеристиками не меньше, чем у 4-го айфона
    /// </summary>
    _4G_And_Better
}

/// <summary>
/// Типы используемых источников звуков
/// </summary>
public enum SourceType
{
    /// <summary>
    /// Источник звуков, используемых в GUI
    /// </summary>
    GUI,


    /// <summary>
    /// Sources are keys for the audio player; PlayWithWindow plays its click on ClickSource.
    /// </summary>
    background1,
    ClickSource, Hippo, Elements, BombSource
}

/// <summary>
/// Типы звуков
/// </summary>
public enum ClipType
{
    //Background
    /// <summary>
    /// Звук, проигрываемый в банкграунде
    /// </summary>
    Background,

    /// <summary>
    /// Звук для событий нажатия на кнопки
    /// </summary>
    ButtonClick,

    /// <summary>
    /// Звук для события проигрыша вследствии высокого сальдо
    /// </summary>
    GameOverRED,

    /// <summary>
    /// Звук для события входа в домик
    /// </summary>
    HippoHome, Hippo_Fall,

    /// <summary>
    /// Звук, издаваемый элементом (полом, ледяной плиткой)
    /// </summary>
    Elements,

    //Grass
    /// <summary>
    /// Звук для события уничтожения травяной плитки
    /// </summary>
    GrassDestroyed,

    /// <summary>
    /// Звук для события побегания травяной плитки
    /// </summary>
    Slide,

    /// <summary>
    /// Звук для событий падения каменной плитки
    /// </summary>
    RockFall,

    //Wood
    /// <summary>
    /// Звук для события уничтожения деревянной плитки
    /// </summary>
    WoodDestroy,


    //Ice
    /// <summary>
    /// Звук для события уничтожения хрупкой ледяной плитки
    /// </summary>
    IceDestroyed,

    /// <summary>
    /// Звук для события отрицания действий от пользователя
    /// </summary>
    No,

    /// <summary>
    /// Звук для события, когда прыгает и шарик
    /// </summary>
    KernelBall,

    /// <summary>
    /// Звук для события, когда рвется непоссредственно верёвка
    /// </summary>
    KernelBallRopeBreak,

    /// <summary>
    /// Звук для события, когда клетка ломается
    /// </summary>
    CageDestroyed,

    /// <summary>
    /// Звук для события, когда вылетает пружина
    /// </summary>
    Spring,

    /// <summary>
    /// Звук для события, когда бомба взрывается
    /// </summary>
    Explosion,

    /// <summary>
    /// Звук для события, когда бомба заводится
    /// </summary>
    BombCountDown,

    /// <summary>
    /// Звук для события проигрыша вследствии того, что гиппознарик выпал с экрана
    /// </summary>
    GameOverFallOut,

    /// <summary>
    /// Звук для события падения клетки сверху
    /// </summary>
    CageFall,

    /// <summary>
    /// Заук для события нажатия на паузу
    /// </summary>
    Pause,

    /// <summary>
    /// Звук для события выигрыша 
    /// </summary>
    GameWin,

    /// <summary>
    /// New clips must be appended at the end if stored data depends on the numeric values of this
    /// enum.
    /// </summary>
    Hippo_FallB,

    //WoodWithFixedPoint
    /// <summary>
    /// Звук для события разваливания деревянной плитки 
    /// </summary>
    WoodWithFixedPointScrip,

    /// <summary>
    /// Звук для срабатывания ветрянного толчка
    /// </summary>
    WindDriver_Scrip
}
