/*
 * Collects a voucher code, name, e-mail and phone from a UI form and registers them with a server
 * through two chained HTTP POSTs. sendGift checks the e-mail, builds a User with a fresh GUID and
 * starts the SendRegisterUser coroutine. Only after the user POST succeeds does the coroutine post
 * a Leaderboard entry keyed by the same GUID. Every outcome is reported through DialogSocial. Full
 * success stores the GUID as the leaderboard token, marks the player registered, hides the sign-up
 * button and closes the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class GiftCodeControl : MonoBehaviour
{
    public InputField inputCode;
    public InputField inputName;
    public InputField inputMail;
    public InputField inputPhone;

    public GameObject signUpButton;
    public GameObject appleTerms;

    public RectTransform panelTransform;
    public RectTransform closeButtonTransform;

    /// <summary>
    /// GUID for one submission; sendGift makes a new one on every call, so a retry after a failure
    /// sends a different identifier.
    /// </summary>
    string identifier;

    string urlUser = "https://api.example/api/User";
    string urlLeaderboard = "https://api.example/api/Leaderboard";

    public void close()
    {
        gameObject.SetActive(false);
    }

    public void sendGift()
    {
        identifier = System.Guid.NewGuid().ToString();

		// Validation returns before any request is built, so an address the pattern rejects never
		// reaches the server.
		if (!IsValid(inputMail.text)) {
			DialogSocial.instance.ShowDialog ("Invalid e-mail");
			return;
		}

        User user = new User();
        user.Name = inputName.text;
        user.Voucher = inputCode.text;
        user.Uuid = identifier;
        user.Phone = inputPhone.text;
        user.Email = inputMail.text;

        StartCoroutine(SendRegisterUser(user));
    }

    private void Start()
    {
        // Sets the panel to 480 by 278 and moves the close button 1.15 units down from its scene
        // position, once when the component starts.
        panelTransform.sizeDelta = new Vector2(480, 278);
        closeButtonTransform.position = new Vector3(closeButtonTransform.position.x, closeButtonTransform.position.y - 1.15f, closeButtonTransform.position.z);
    }

    IEnumerator SendRegisterUser(User user)
    {
        WWW request = new WWW(urlUser);

        // JsonUtility serialises the public fields of User, including Id, which stays 0 because it
        // is never set.
        string json = JsonUtility.ToJson(user);

        UTF8Encoding encoding = new UTF8Encoding();
        Dictionary<string, string> postHeader = new Dictionary<string, string>();
        postHeader.Add("Content-Type", "text/json");

        // Passing a body makes WWW send a POST with the JSON as UTF-8 bytes plus the header
        // dictionary.
        request = new WWW(urlUser, encoding.GetBytes(json), postHeader);

        // Yielding suspends the coroutine until the response or an error arrives.
        yield return request;

        if (request.error == null)
        {
            // This second request runs only after the user was accepted, and it reuses the user's
            // GUID. It sends Id 0 together with the stored total high score and incremental score.
            Leaderboard newLeaderboard = new Leaderboard();
            newLeaderboard.Id = 0;
            newLeaderboard.Score = Constants.GetTotalHighScore();
            newLeaderboard.Uuid = user.Uuid;
            newLeaderboard.IncrementalScore = Constants.GetIncremental();

            string jsonLeaderboard = JsonUtility.ToJson(newLeaderboard);

            WWW requestLeaderboard = new WWW(urlLeaderboard, encoding.GetBytes(jsonLeaderboard), postHeader);

            yield return requestLeaderboard;

            // Registration state and the token are saved only when both requests succeed; a
            // leaderboard failure leaves the player unregistered even though the user POST went
            // through.
            if (requestLeaderboard.error == null)
            {
                Constants.SetIsRegistered(true);
                signUpButton.SetActive(false);
                Constants.SetLeaderboardToken(user.Uuid);
                DialogSocial.instance.ShowDialog("Registration Successful");
                close();
            }
            else
            {
                DialogSocial.instance.ShowDialog("Unexpected server error. Please, try again later");
            }
        }
        else
        {
            // The error text is compared as an exact string: 404 means the voucher was rejected,
            // 401 means the name or e-mail is a duplicate, and anything else gets the generic
            // server message.
            if (request.error.Equals("404 Not Found"))
            {
                DialogSocial.instance.ShowDialog("The code is invalid");
            }
            else
            {
                if (request.error.Equals("401 Unauthorized"))
                {
                    DialogSocial.instance.ShowDialog("This username or e-mail is already registered");
                }
                else
                {
                    DialogSocial.instance.ShowDialog("Unexpected server error. Please, try again later");
                }
            }
        }

        yield return request;
    }

    public bool IsValid(string emailaddress)
    {
        return Regex.IsMatch(emailaddress,
               @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z",
                    RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Request body for the user endpoint; each field name becomes a JSON key.
    /// </summary>
    [Serializable]
    public class User
    {
        public string Voucher;
        public string Uuid;
        public string Name;
        public string Phone;
        public string Email;
        public int Id;
    }

    /// <summary>
    /// Request body for the leaderboard endpoint, built from locally stored scores.
    /// </summary>
    [Serializable]
    public class Leaderboard
    {
        public string Uuid;
        public int Score;
        public int Id;
        public int IncrementalScore;
    }

}
