/*
 * Unity singleton that coordinates player save data between a local store and the SDK server.
 * Initialize pulls the cached user id and access token from the authentication service and loads
 * local data. Only after that do LoadPlayerData and SavePlayerData reach the server. Server
 * results come back through OnLoadDataFromServer and OnSaveDataToServer. These run DataResolver
 * and report to the game's listeners through CallbackController, including conflicts that
 * ResolveConflict later settles by the game's choice.
 */
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using System;
using System.Security.Cryptography;
using BestHTTP;
using Newtonsoft.Json;
using UnityEngine;

namespace ALLATRO.Sdk.Services.PlayerData
{
    public class PlayerDataManager : MonoBehaviour, IPlayerDataManager, IG2Service
    {
        /// <summary>
        /// Set by the first instance in Awake; later copies destroy their GameObject.
        /// </summary>
        public static PlayerDataManager Instance { set; get; }

        public string password = "YOUR_PASSWORD";
        public string saltKey = "YOUR_SALT_KEY";
        public PlayerModel mPlayer { get; set; }

        /// <summary>
        /// userId, accessToken and playerId are set together only by Initialize, and IsInitialized
        /// checks the first two.
        /// </summary>
        private long userId;
        private string accessToken;
        private int playerId;
        
        private LocalDataController localDataController;
        private RemoteDataController remoteDataController;
        private DataResolver dataResolver;
        
        private CallbackController callbackController;
  

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(this);

                SdkManager.Instance.RegisterService(ServiceType.PLAYER_DATA, this);
                // The controllers are built here, after registration, and the public methods below
                // rely on them existing.
                InitComponent();
            }
            else if (this != Instance)
            {
                Destroy(this.gameObject);
            }
        }

        private void OnDestroy()
        {
            SdkManager.Instance.UnregisterService(ServiceType.PLAYER_DATA, this);
        }

        private void InitComponent()
        {
            localDataController = new LocalDataController(this);
            remoteDataController = new RemoteDataController(this);
            dataResolver = new DataResolver(this);
            callbackController = new CallbackController();
            mPlayer = new PlayerModel();
            mPlayer.getMemUser();
        }

   

        /// <summary>
        /// Passes the three game listeners to CallbackController, which receives the load, save and
        /// conflict results reported below.
        /// </summary>
        public void RegisterListener(Action<int, object> onLoad,
            Action<int> onSave,
            Action<object, object> onDataConflict)
        {
            callbackController.RegisterListener(onLoad, onSave, onDataConflict);
        }

        /// <summary>
        /// Does nothing unless a cached user id above zero and a non-empty cached token both exist.
        /// In that case the manager stays uninitialized, and later loads and saves report
        /// NOT_INITIALIZED.
        /// </summary>
        public void Initialize(int playerId = 0)
        {
            // get account/access token from cache
            long cachedUserId = SdkManager.Instance.AuthenticationManager.GetCachedUserId();
            string cachedAccessToken = SdkManager.Instance.AuthenticationManager.GetCachedAccessToken();

            if (cachedUserId > 0 && !string.IsNullOrEmpty(cachedAccessToken))
            {
                this.userId = cachedUserId;
                this.accessToken = cachedAccessToken;
                this.playerId = playerId;
                // load local data before load remote data
                localDataController.Load(userId, playerId);
            }
        }     
        /// <summary>
        /// The remote snapshot fetched here is compared with the local one loaded by Initialize
        /// once the server answers.
        /// </summary>
        public void LoadPlayerData()
        {
            if (IsInitialized())
            {
                // load remote data
                remoteDataController.Load(accessToken, playerId);
            }
            else
            {
                // Without an account, the game still receives whatever local snapshot exists,
                // tagged NOT_INITIALIZED.
                callbackController.OnLoad(DataStatusCode.NOT_INITIALIZED, localDataController.GetSnapshot());
            }
        }

        public void SavePlayerData(object playerData)
        {
            if (IsInitialized())
            {
                if (playerData != null)
                {
                    try
                    {
                        string localData = null;
                        // Save writes locally and fills localData with the serialized form. Only
                        // on success is that same string posted to the server. An exception thrown
                        // anywhere in this block is reported as INVALID_PARAMS.
                        if (localDataController.Save(playerData, userId, playerId,
                            out localData))
                        {
                            remoteDataController.Save(localData, accessToken);
                        }
                    }
                    catch (Exception)
                    {
                        callbackController.OnSave(DataStatusCode.INVALID_PARAMS);
                    }
                }
                else
                {
                    callbackController.OnSave(DataStatusCode.INVALID_PARAMS);
                }
            }
            else
            {
                callbackController.OnSave(DataStatusCode.NOT_INITIALIZED);
            }
        }

        /// <summary>
        /// Called after a conflict. LOCAL pushes the local snapshot to the server, raised above the
        /// remote version if needed. Any other value writes the remote snapshot locally.
        /// </summary>
        public void ResolveConflict(DataId selectedData)
        {
            try
            {
                if (selectedData == DataId.LOCAL)
                {
                    // save local data and overwrite remote data
                    remoteDataController.Resolve(localDataController.GetSnapshot(), accessToken);
                }
                else
                {
                    // save remote data and overwrite local data
                    localDataController.Resolve(remoteDataController.GetSnapshot());
                }
            }
            catch (Exception)
            {
            }
        }


        // network callback
        public void OnLoadDataFromServer(bool isSuccess, int statusCode)
        {
            // Both snapshots are read before branching, because the failure path still hands the
            // local one to the game.
            Snapshot localSnapshot = localDataController.GetSnapshot();
            Snapshot remoteSnapshot = remoteDataController.GetSnapshot();

            if (isSuccess)
            {
                Snapshot resolvedSnapshot;
                // On a true result, the chosen snapshot (possibly null) is stored locally before
                // the game is told. On a false result, both snapshots go to the conflict listener
                // unchanged.
                if (dataResolver.ResolveData(localSnapshot, remoteSnapshot, out resolvedSnapshot))
                {
                    localDataController.OnLoadDataFromServerSuccess(resolvedSnapshot);
                    callbackController.OnLoad(SdkReturnCode.SUCCESS, resolvedSnapshot);
                }
                else
                {
                    callbackController.OnDataConflict(localSnapshot, remoteSnapshot);
                }
            }
            else
            {
                // request failed -> use local data 
                callbackController.OnLoad(statusCode, localSnapshot);
            }
        }

        public void OnSaveDataToServer(bool isSuccess, int statusCode)
        {
            // A successful server save notifies the local controller first and then reports
            // SUCCESS. Failures pass the server or HTTP code straight through.
            if (isSuccess)
            {
                localDataController.OnSaveDataToServerSuccess();
                callbackController.OnSave(SdkReturnCode.SUCCESS);
            }
            else
            {
                callbackController.OnSave(statusCode);
            }
        }

        /// <summary>
        /// Consulted by DataResolver when the local version is not strictly higher than the remote
        /// one.
        /// </summary>
        public bool IsLocalDataChanged()
        {
            return localDataController.IsLocalDataChanged;
        }

        private bool IsInitialized()
        {
            return userId > 0 && !string.IsNullOrEmpty(accessToken);
        }
    }
}
