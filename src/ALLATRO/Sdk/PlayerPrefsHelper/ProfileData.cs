using System;
using System.Globalization;
using ALLATRO.Sdk.SecurityHelper;
using UnityEngine;

namespace ALLATRO.Sdk.PlayerPrefsHelper
{
    /// <summary>
    /// A value kept encrypted in PlayerPrefs under its key; the default until one is set.
    /// </summary>
    public abstract class ProfileData<T>
    {
        private readonly string key;
        private readonly DataEncryption encryption;

        public T data { get; private set; }

        protected ProfileData(string key, T defaultValue, DataEncryption encryption)
        {
            this.key = key;
            this.encryption = encryption;
            string stored = PlayerPrefs.GetString(key, null);
            data = stored == null ? defaultValue
                : (T)Convert.ChangeType(encryption.Decrypt(stored), typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stores the value and saves PlayerPrefs.
        /// </summary>
        public void Set(T value)
        {
            data = value;
            PlayerPrefs.SetString(key, encryption.Encrypt(Convert.ToString(value, CultureInfo.InvariantCulture)));
            PlayerPrefs.Save();
        }
    }
}
