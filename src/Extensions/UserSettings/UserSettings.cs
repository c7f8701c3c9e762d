/*
 * Declares the settings contracts: a single key-value setting, a variant that accepts an object of
 * any type through Set and reports KeyCount, and a store that is indexed by key.
 */
using UnityEngine;

namespace Extensions.UserSettings
{
    public interface IUserSettingsComparer<Key>
    {
        bool Same(Key key);
    }

    /// <summary>
    /// Specified settable class
    /// </summary>
    public interface ISetting<_Key, _Value>
    {
        _Key Key { get; }
        _Value Value { get; set; }
    }

    public interface IMultiSetting<_Key, _Value> : ISetting<_Key, _Value>
    {
        void Set(System.Object Object);
        int KeyCount { get; }
    }

    /// <summary>
    /// UserSettings class
    /// </summary>
    public interface IUserSettings<Key, Value>
    {
        Value this[Key index] { get; set; }
    }

}
