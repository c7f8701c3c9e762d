/*
 * Setting pairs a fixed key with a value that can change, and EnumUserSettings files such settings
 * under their keys in an EnumContainer so that its indexer reads and writes their values by key.
 */
using System;
using Extensions.Collections.Generic;

namespace Extensions.UserSettings
{
    /// <summary>
    /// A value kept under a key.
    /// </summary>
    public class Setting<_Key, _Value> : ISetting<_Key, _Value>
    {
        /// <summary>
        /// The key is set once by the constructor, so a setting stays in the slot it was filed
        /// under, while its value can still be written.
        /// </summary>
        private readonly _Key key;
        private _Value value;

        public Setting(_Key key, _Value value)
        {
            this.key = key;
            this.value = value;
        }

        public _Key Key
        {
            get { return key; }
        }

        public _Value Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }

    /// <summary>
    /// Settings keyed by an enum's values; a key without a setting gives the value type's default.
    /// </summary>
    public class EnumUserSettings<Key, Value> : IUserSettings<Key, Value>
        where Key : IComparable, IFormattable, IConvertible
    {
        /// <summary>
        /// Holds the very setting objects the caller passed, so a write through the indexer changes
        /// those objects as well.
        /// </summary>
        private readonly EnumContainer<Key, ISetting<Key, Value>> settings = new EnumContainer<Key, ISetting<Key, Value>>();

        public EnumUserSettings(params ISetting<Key, Value>[] settings)
        {
            // Each setting goes in the slot of its own key; a later setting with the same key
            // replaces an earlier one.
            foreach (ISetting<Key, Value> setting in settings)
                this.settings[setting.Key] = setting;
        }

        public Value this[Key index]
        {
            get
            {
                ISetting<Key, Value> setting = settings[index];
                return setting == null ? default(Value) : setting.Value;
            }
            set { settings[index].Value = value; }
        }
    }
}
