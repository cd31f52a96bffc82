/*
 * Holds the three player data listeners and forwards load, save and conflict results to them,
 * unwrapping each Snapshot to its data payload first. RegisterListener must run before results
 * arrive, or they are dropped. Any exception thrown by a listener is caught and discarded, so it
 * never reaches whoever reported the result.
 */
using System;
using ALLATRO.Sdk.Services.Manager;
using ALLATRO.Sdk.Services.Interfaces;
using UnityEngine;
namespace ALLATRO.Sdk.Services.PlayerData
{
    public class CallbackController
    {
        private Action<int, object> onLoad;
        private Action<int> onSave;
        private Action<object, object> onDataConflict;

        public CallbackController() { }

        /// <summary>
        /// Each call replaces all three listeners; a null argument silences that event.
        /// </summary>
        public void RegisterListener(Action<int, object> onLoad, Action<int> onSave, Action<object, object> onDataConflict)
        {
            this.onLoad = onLoad;
            this.onSave = onSave;
            this.onDataConflict = onDataConflict;
        }

        #region Execute
        /// <summary>
        /// A null snapshot becomes null data, so listeners must accept null even alongside a
        /// success code.
        /// </summary>
        public void OnLoad(int statusCode, Snapshot snapshot)
        {
            if (onLoad != null)
            {
                try
                {
                    object data = null;
                    if (snapshot != null)
                    {
                        data = snapshot.data;
                    }
                    onLoad(statusCode, data);
                }
                catch (Exception)
                {
                }
            }

        }
        public void OnSave(int statusCode)
        {
            if (onSave != null)
            {
                try
                {
                    onSave(statusCode);
                }
                catch (Exception)
                {
                }
            }

        }
        /// <summary>
        /// Each side is unwrapped separately, so either argument may be null when that snapshot is
        /// missing.
        /// </summary>
        public void OnDataConflict(Snapshot localSnapshot, Snapshot remoteSnapshot)
        {
            if (onDataConflict != null)
            {
                try
                {
                    object localData = null;
                    if (localSnapshot != null)
                    {
                        localData = localSnapshot.data;
                    }
                    object remoteData = null;
                    if (remoteSnapshot != null)
                    {
                        remoteData = remoteSnapshot.data;
                    }
                    onDataConflict(localData, remoteData);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
    }
}
