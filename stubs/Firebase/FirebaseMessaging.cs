// Stand-in for Firebase.Messaging: a new TokenReceived listener gets this device's registration token on
// the next frame; no push message is ever sent to the stand-in, so MessageReceived stays silent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Messaging
{
    public sealed class FirebaseMessage
    {
        public string From { get; internal set; }
        public IDictionary<string, string> Data { get; internal set; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; internal set; }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; internal set; }
    }

    public static class FirebaseMessaging
    {
        /// <summary>No message is sent to the stand-in, so listeners are not kept.</summary>
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add
            {
            }
            remove
            {
            }
        }

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add
            {
                string token = "fcm-" + SystemInfo.deviceUniqueIdentifier;
                Engine.RunOnMainThread(() => value(null, new TokenReceivedEventArgs { Token = token }));
            }
            remove
            {
            }
        }
    }
}
