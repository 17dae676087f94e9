// Stand-in for the Twitter plug-in and Twitter's service together (a sign-in service, not rebuilt):
// only what TwitterAuth and GameOverController call, written from those calls. The authorization
// page is printed; the account it signs in is named by the setting TWITTER_SCREEN_NAME (the local
// user's name when unset); tweets go to tweets.txt in the data folder, the stand-in's timeline.
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Twitter
{
	public class RequestTokenResponse
	{
		public string Token;
		public string TokenSecret;
	}

	public class AccessTokenResponse
	{
		public string UserId;
		public string ScreenName;
		public string Token;
		public string TokenSecret;
	}

	public class API
	{
		public static IEnumerator GetRequestToken(string consumerKey, string consumerSecret, RequestTokenCallback callback)
		{
			yield return null;
			if (string.IsNullOrEmpty(consumerKey) || string.IsNullOrEmpty(consumerSecret))
				callback(false, null);
			else
				callback(true, new RequestTokenResponse { Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)), TokenSecret = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)) });
		}

		/// <summary>The stand-in's authorization page shows the PIN for the token.</summary>
		public static void OpenAuthorizationPage(string requestToken)
		{
			Application.OpenURL("https://api.twitter.com/oauth/authorize?oauth_token=" + requestToken);
			Debug.Log("Twitter authorization page: PIN " + Pin(requestToken));
		}

		public static IEnumerator GetAccessToken(string consumerKey, string consumerSecret, string requestToken, string pin, AccessTokenCallback callback)
		{
			yield return null;
			if (string.IsNullOrEmpty(requestToken) || pin != Pin(requestToken))
			{
				callback(false, null);
				yield break;
			}
			string screenName = Environment.GetEnvironmentVariable("TWITTER_SCREEN_NAME");
			if (string.IsNullOrEmpty(screenName)) screenName = Social.localUser.userName;
			string userId = (BitConverter.ToUInt32(Hash("user", screenName), 0) % 1000000000).ToString();
			callback(true, new AccessTokenResponse { UserId = userId, ScreenName = screenName, Token = userId + "-" + Sign(consumerSecret, userId), TokenSecret = Sign(consumerSecret, "secret" + userId) });
		}

		public static IEnumerator PostTweet(string text, string consumerKey, string consumerSecret, AccessTokenResponse response, PostTweetCallback callback)
		{
			yield return null;
			bool valid = response != null && response.Token == response.UserId + "-" + Sign(consumerSecret, response.UserId)
				&& response.TokenSecret == Sign(consumerSecret, "secret" + response.UserId);
			if (!valid || string.IsNullOrEmpty(text) || text.Length > 140)
			{
				callback(false);
				yield break;
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.AppendAllText(Path.Combine(Application.persistentDataPath, "tweets.txt"), "@" + response.ScreenName + ": " + text + "\n");
			callback(true);
		}

		static byte[] Hash(string key, string text) => HMACSHA256.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(text ?? ""));
		static string Sign(string secret, string text) => Convert.ToHexString(Hash(secret, text)).ToLowerInvariant();
		static string Pin(string token) => (BitConverter.ToUInt32(Hash("pin", token), 0) % 10000000).ToString("D7");
	}
}
