/*
 * Keeps the player's data snapshot in an encrypted per-user cache and decides when a save produces
 * a new version. Load must be called before Save, Resolve or OnSaveDataToServerSuccess, because it
 * creates the two cached values those methods write to. Save builds a snapshot only when the data
 * differs from the cached one, bumps its version and marks local data as changed. Server results
 * and conflict resolutions overwrite the cache with the flag cleared. The encryption is built
 * once, from the manager's password and salt key.
 */
using ALLATRO.Sdk.SecurityHelper;
using ALLATRO.Sdk.Services.Interfaces;
using Newtonsoft.Json;
using ALLATRO.Sdk.PlayerPrefsHelper;

namespace ALLATRO.Sdk.Services.PlayerData
{
    public class LocalDataController : DataController
    {
        private DataEncryption dataEncryption;

        private StringProfileData cachedPlayerData;
        private BoolProfileData isLocalDataChanged;

        private Snapshot localSnapshot = null;

        public LocalDataController(PlayerDataManager manager) : base(manager)
        {
            // The manager's password and salt key must already be set when this object is built.
            dataEncryption = new DataEncryption(manager.password, manager.saltKey);
            
        }

        /// <summary>
        /// Read this only after Load has created the flag.
        /// </summary>
        public bool IsLocalDataChanged { get { return isLocalDataChanged; } }

        public override Snapshot GetSnapshot()
        {
            return localSnapshot;
        }

        public void Load(long userId, int playerId)
        {
            // Both cache keys end with the user id, so each user on the device has a separate
            // cache and flag; playerId is not part of the key, but is checked when the cached
            // snapshot is validated.
            cachedPlayerData = new StringProfileData(PlayerDataConstants.CACHED_PLAYER_DATA_KEY + userId, string.Empty, dataEncryption);
            isLocalDataChanged = new BoolProfileData(PlayerDataConstants.IS_LOCAL_DATA_CHANGED_KEY + userId, true, dataEncryption);
            // A missing, unparsable or invalid cached entry leaves localSnapshot null, so the next
            // save starts again at version 1.
            localSnapshot = ConvertToSnapshot(cachedPlayerData.data, userId, playerId);
        }

        /// <summary>
        /// Returns false with dataToSave null when the new data matches the cached snapshot, so
        /// callers can skip the upload; otherwise returns true and the JSON written to the cache.
        /// </summary>
        public bool Save(object playerData, long userId, int playerId, out string dataToSave)
        {
            dataToSave = null;
            Snapshot newSnapshot = CreateNewSnapshot(playerData, userId, playerId);
            if(newSnapshot != null)
            {
                dataToSave = SaveToCache(newSnapshot, true);
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Used after a conflict is settled: the chosen snapshot is cached with the changed flag
        /// cleared.
        /// </summary>
        public void Resolve(Snapshot selectedSnapshot)
        {
            SaveToCache(selectedSnapshot, false);
        }

        private string SaveToCache(Snapshot snapshot, bool isDataChanged)
        {
            string dataSave = string.Empty;
            if(snapshot != null)
            {
                dataSave = JsonConvert.SerializeObject(snapshot);
                //Save to cache if local data be changed
                if(dataSave != cachedPlayerData.data)
                {
                    localSnapshot = snapshot;
                    cachedPlayerData.Set(dataSave);
                }
                isLocalDataChanged.Set(isDataChanged);
            }
            return dataSave;
        }

        private Snapshot CreateNewSnapshot(object playerData, long userId, int playerId)
        {
            long version = 1;

            // Example: a cached version 3 with different data gives version 4; identical data
            // returns null; no cached snapshot gives version 1.
            if (localSnapshot != null)
            {
                //Check if new data and local cached data is different
                //If different we can save to cache, otherwise do nothing
                if (CompareWithLocalData(playerData, localSnapshot.data))
                {
                    version = localSnapshot.version + 1;
                }
                else
                {
                    version = localSnapshot.version;
                    return null;
                }
            }
            else
            {
                version = 1;
            }

            Snapshot newSnapshot = new Snapshot
            {
                userId = userId,
                playerId = playerId,
                data = Newtonsoft.Json.Linq.JToken.FromObject(playerData),
                version = version
            };

            return newSnapshot;
        }

        /// <summary>
        /// Compare with local data
        /// </summary>
        /// <param name="newData">New data</param>
        /// <param name="localData">Local data</param>
        /// <returns>true - if data and local data are different</returns>
        private bool CompareWithLocalData(object newData, object localData)
        {
            // Returns true when the two values serialize to different JSON. A value that is null
            // or fails to serialize counts as an empty string, so two such values compare as
            // equal.
            string newDataJson = string.Empty;
            try
            {
                if (newData != null)
                {
                    newDataJson = JsonConvert.SerializeObject(newData);
                }
            }
            catch (System.Exception)
            {
                //// Consume the exception
            }

            string oldDataJson = string.Empty;
            try
            {
                if(localData != null)
                {
                    oldDataJson = JsonConvert.SerializeObject(localData);
                }
            }
            catch (System.Exception)
            {
                //// Consume the exception
            }

            // The comparison is on exact text, so a difference only in property order or
            // formatting counts as a change.
            if (oldDataJson != newDataJson)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private Snapshot ConvertToSnapshot(string data, long userId, int playerId)
        {
            Snapshot snapshot = null;
            if (!string.IsNullOrEmpty(data))
            {
                // A snapshot is returned only if it parses and IsValid accepts it for this user
                // and player; otherwise the result is null.
                try
                {
                    //Deserialize text to snapshot
                    snapshot = JsonConvert.DeserializeObject<Snapshot>(data);

                    //Check if data is Valid
                    if (snapshot != null && snapshot.IsValid(userId, playerId))
                    {
                        return snapshot;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (System.Exception)
                {
                    //// Consume the exception
                }
            }
            return snapshot;
        }

        /// <summary>
        /// Save to cached
        /// </summary>
        /// <param name="selectedSnapshot">Selected snapshot</param>
        public void OnLoadDataFromServerSuccess(Snapshot selectedSnapshot)
        {
            // Reference comparison: a different object with equal content still replaces
            // localSnapshot, while SaveToCache rewrites the stored text only when it differs.
            if (localSnapshot != selectedSnapshot)
            {
                localSnapshot = selectedSnapshot;
                SaveToCache(selectedSnapshot, false);
            }
        }

        /// <summary>
        /// Clears the changed flag once the upload is accepted, without touching the cached
        /// snapshot.
        /// </summary>
        public void OnSaveDataToServerSuccess()
        {
            isLocalDataChanged.Set(false);
        }
    }
}
