/*
 * Gives each authentication helper the TokenController owned by its AuthenticationManager. The
 * controller is read through the manager on every use, so all helpers share whatever token the
 * manager currently holds.
 */
using BestHTTP;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using Newtonsoft.Json;
using UnityEngine;
namespace ALLATRO.Sdk.Services.Authentication
{
    public abstract class AuthenticationHelper
    {
        private AuthenticationManager manager;
        public AuthenticationHelper(AuthenticationManager manager) { this.manager = manager; }
        protected TokenController tokenController { get { return manager.tokenController; } }
    }
}
