/*
 * Talks to the SDK server's player endpoint for PlayerDataManager. A GET loads the remote
 * snapshot, and POSTs send new save data or a conflict choice. Requests are built by
 * SdkManager.PrepareRequest and carry the access token header. Each outcome, including a request
 * that could not be prepared, is reported back through the manager's OnLoadDataFromServer or
 * OnSaveDataToServer. The last loaded snapshot is kept for the manager to read.
 */
using System;
using System.Text;
using BestHTTP;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using Newtonsoft.Json;
using UnityEngine;

namespace ALLATRO.Sdk.Services.PlayerData
{
    public class RemoteDataController : DataController
    {
        /// <summary>
        /// Last snapshot parsed from a successful load, read through GetSnapshot.
        /// </summary>
        private Snapshot remoteSnapshot;


        public RemoteDataController(PlayerDataManager manager) : base(manager)
        {
        }

        public override Snapshot GetSnapshot()
        {
            return remoteSnapshot;
        }

        public void Load(string accessToken, long playerId)
        {
            // Cleared at the start of each load, so a failed load leaves no earlier server copy
            // behind.
            remoteSnapshot = null;

            HTTPRequest request;
            // The player id travels as a query parameter. If PrepareRequest fails, the manager
            // hears a failed load with INVALID_PARAMS at once.
            if (SdkManager.Instance.PrepareRequest("player?player_id=" + playerId, HTTPMethods.Get,
                OnLoadData, out request))
            {
                request.AddHeader(SdkManagerConstants.HEADER_AUTH_TOKEN, accessToken);

                request.Send();
            }
            else
            {
                manager.OnLoadDataFromServer(false, DataStatusCode.INVALID_PARAMS);
            }
        }

        public void Save(string dataToSave, string accessToken)
        {
            // Posts the string exactly as the local controller serialized it.
            SaveToServer(dataToSave, accessToken, OnSaveData);
        }

        public void Resolve(Snapshot selectedSnapshot, string accessToken)
        {
            if (selectedSnapshot != null)
            {
                // The chosen snapshot must outrank the server copy. With remote version 7 and a
                // local version of 5 or 7, the local version becomes 8 on the passed object itself
                // before sending. A null selection sends nothing and fires no callback.
                if (remoteSnapshot != null && selectedSnapshot.version <= remoteSnapshot.version)
                {
                    selectedSnapshot.version = remoteSnapshot.version + 1;
                }

                string json = JsonConvert.SerializeObject(selectedSnapshot);
                SaveToServer(json, accessToken, OnResolve);
            }
        }

        private void SaveToServer(string data, string accessToken, OnRequestFinishedDelegate callback)
        {
            HTTPRequest request;
            if (SdkManager.Instance.PrepareRequest("player", HTTPMethods.Post, callback, out request))
            {
                request.AddHeader(SdkManagerConstants.HEADER_AUTH_TOKEN, accessToken);
                request.AddHeader("Content-Type", "application/json");

                // The body is the UTF-8 bytes of the JSON text.
                request.RawData = Encoding.UTF8.GetBytes(data);
                request.Send();
            }
            else
            {
                manager.OnSaveDataToServer(false, DataStatusCode.INVALID_PARAMS);
            }
        }

        private void OnLoadData(HTTPRequest request, HTTPResponse response)
        {
            // A response of null is reported as NETWORK_ERROR.
            if (response == null)
            {
                manager.OnLoadDataFromServer(false, DataStatusCode.NETWORK_ERROR);
                return;
            }

            // Success needs both a successful HTTP status and a successful code in the body
            // envelope. A body failure reports the envelope's code, and an HTTP failure reports
            // the status code.
            if (response.IsSuccess)
            {
                var serverResponse =
                    JsonConvert.DeserializeObject<ServerResponse<object>>(response.DataAsText);
                if (serverResponse.IsSuccess())
                {
                    // The envelope's data is parsed untyped, turned back into JSON text, then
                    // deserialized again as a Snapshot.
                    remoteSnapshot = JsonConvert.DeserializeObject<Snapshot>(serverResponse.data.ToString());
                    manager.OnLoadDataFromServer(true, response.StatusCode);
                }
                else
                {
                    manager.OnLoadDataFromServer(false, serverResponse.code);
                }
            }
            else
            {
                manager.OnLoadDataFromServer(false, response.StatusCode);
            }
        }

        private void OnSaveData(HTTPRequest request, HTTPResponse response)
        {
            if (response == null)
            {
                manager.OnSaveDataToServer(false, DataStatusCode.NETWORK_ERROR);
                return;
            }

            if (response.IsSuccess)
            {
                var serverResponse =
                    JsonConvert.DeserializeObject<ServerResponse<object>>(response.DataAsText);
                if (serverResponse.IsSuccess())
                {
                    manager.OnSaveDataToServer(true, response.StatusCode);
                }
                else
                {
                    manager.OnSaveDataToServer(false, serverResponse.code);
                }
            }
            else
            {
                manager.OnSaveDataToServer(false, response.StatusCode);
            }
        }

        private void OnResolve(HTTPRequest request, HTTPResponse response)
        {
            // Conflict saves share the save handling, so the game learns the outcome through its
            // save listener.
            OnSaveData(request, response);
        }
    }
}
