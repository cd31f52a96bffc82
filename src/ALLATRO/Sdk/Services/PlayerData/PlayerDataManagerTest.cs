/*
 * Unity component for trying out player data by hand. Start registers the data and authentication
 * listeners. Signing in uses the inspector provider and key, and a successful sign-in initializes
 * the player data manager with playerId. After that, the public methods load, save a test record,
 * or resolve a conflict using the chosen DataId. The callbacks only log what they receive. Sign-in
 * must succeed before loading or saving, since initialization happens only in that callback.
 */
using UnityEngine;
using ALLATRO.Sdk.Services.Manager;
using Newtonsoft.Json;
using ALLATRO.Sdk.Services.Authentication;
using ALLATRO.Sdk.Services.Interfaces;

namespace ALLATRO.Sdk.Services.PlayerData
{
    public class PlayerDataManagerTest : MonoBehaviour
    {
        public AuthenticationProvider authenticationProvider = AuthenticationProvider.GOOGLE;

        public int playerId = 0;
        public int testLevel;

        public DataId selectedData = DataId.LOCAL_DATA;

        public string providerKey;

        private PlayerDataTest defaultData;

        void Start()
        {
            SdkManager.Instance.PlayerDataManager.RegisterListener(OnLoad, OnSave, OnDataConflict);
            SdkManager.Instance.AuthenticationManager.RegisterAuthenticationListener(OnAuthenticateAccountSuccess, OnAuthenticateAccountFail);
            defaultData = new PlayerDataTest();
            // testLevel is copied once here, so changing it in the inspector after Start does not
            // affect later saves.
            defaultData.LevelMax = testLevel;
        }

        public void LoadData()
        {
            SdkManager.Instance.PlayerDataManager.LoadPlayerData();
        }

        public void SaveData()
        {
            SdkManager.Instance.PlayerDataManager.SavePlayerData(defaultData);
        }

        public void ResolveConflict()
        {
            // selectedData picks which side of the last reported conflict is kept.
            SdkManager.Instance.PlayerDataManager.ResolveConflict(selectedData);
        }

        /// <summary>
        /// Authenticate account to exist account provider key
        /// Request new access token from server and Store in cached
        /// </summary>
        public void AuthenticateAccount()
        {
            SdkManager.Instance.AuthenticationManager.AuthenticateAccount(authenticationProvider, providerKey, false);
        }

        #region Player data callbacks

        /// <summary>
        /// data arrives as a JSON value whose text form is parsed back into PlayerDataTest; with a
        /// non-success code it is parsed only when present.
        /// </summary>
        void OnLoad(int statusCode, object data)
        {
            PlayerDataTest playerData = null;
            if (statusCode == DataStatusCode.SUCCESS)
            {
                playerData = JsonConvert.DeserializeObject<PlayerDataTest>(data.ToString());
            }
            else if (data != null)
            {
                playerData = JsonConvert.DeserializeObject<PlayerDataTest>(data.ToString());
            }
            if (playerData != null)
            {
                Debug.Log("OnLoad: playerData=" + JsonConvert.SerializeObject(playerData));
            }
            else
            {
                Debug.Log("OnLoad: playerData=null");
            }
        }

        void OnSave(int statusCode)
        {
            Debug.Log("OnSave: Status Code=" + statusCode);
        }

        void OnDataConflict(object localData, object remoteData)
        {
            Debug.Log("Data conflict");
            // Both sides are parsed from their JSON text; CallbackController passes null for a
            // missing snapshot.
            PlayerDataTest localPlayerData = JsonConvert.DeserializeObject<PlayerDataTest>(localData.ToString());
            Debug.Log("Local: " + JsonConvert.SerializeObject(localPlayerData));
            PlayerDataTest remotePlayerData = JsonConvert.DeserializeObject<PlayerDataTest>(remoteData.ToString());
            Debug.Log("Remote: " + JsonConvert.SerializeObject(remotePlayerData));
        }

        #endregion

        #region Authentication Callbacks
        /// <summary>
        /// Authenticate account success callback
        /// </summary>
        /// <param name="accessToken">New access token</param>
        /// <param name="userId">User Id</param>
        void OnAuthenticateAccountSuccess(string accessToken, long userId)
        {
            Debug.Log(string.Format("OnAuthenticateAccountSuccess: accessToken={0}, UserId={1}", accessToken, userId));
            // Initialization is tied to each successful sign-in, so every later success calls
            // Initialize again.
            SdkManager.Instance.PlayerDataManager.Initialize(playerId);
        }

        /// <summary>
        /// Authenticate account fail callback
        /// </summary>
        /// <param name="httpStatusCode">Reason server return</param>
        void OnAuthenticateAccountFail(int httpStatusCode, string message)
        {
            Debug.Log("OnAuthenticateAccountFail: " + httpStatusCode + " - " + message);
        }
        #endregion
    }
}
