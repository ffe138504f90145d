// Stand-in for the Facebook SDK for Unity (FB, Facebook.Unity, Facebook.MiniJSON).
// It never asks a network: nobody is logged in, and a login is refused.
// FB sits in the global namespace, as the scripts use it with `using Facebook;`, with
// `using Facebook.Unity;` and with neither.
using System;
using System.Collections.Generic;
using System.Text.Json;
using Facebook.Unity;

public static class FB
{
	public static bool IsLoggedIn { get { return false; } }

	public static string UserId { get { return ""; } }

	public static string AccessToken { get { return ""; } }

	public static DateTime AccessTokenExpiresAt { get { return DateTime.MinValue; } }

	// Initialising needs no network, so it completes at once.
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
	{
		UnityEngine.Debug.Log("FB.Init: done (stand-in, nobody is logged in)");
		if (onInitComplete != null) {
			onInitComplete();
		}
	}

	// The login is refused at once: the callback gets an error, marked cancelled, and
	// IsLoggedIn stays false.
	public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
	{
		UnityEngine.Debug.Log("FB.LogInWithReadPermissions: login refused (stand-in)");
		if (callback != null) {
			callback(new RefusedLogin());
		}
	}

	class RefusedLogin : ILoginResult
	{
		public string Error { get { return "Facebook login is not available"; } }
		public bool Cancelled { get { return true; } }
		public string RawResult { get { return "{\"error\":\"Facebook login is not available\",\"cancelled\":true}"; } }
	}
}

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result);

	public interface ILoginResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		// Objects become Dictionary<string, object>, arrays List<object>, whole numbers long,
		// other numbers double, and true/false/null bool/null. Text that is not JSON gives null,
		// as MiniJSON does.
		public static object Deserialize(string json)
		{
			if (json == null) {
				return null;
			}
			try {
				using (JsonDocument doc = JsonDocument.Parse(json)) {
					return Convert(doc.RootElement);
				}
			} catch (JsonException) {
				return null;
			}
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> table = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject()) {
					table[p.Name] = Convert(p.Value);
				}
				return table;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray()) {
					list.Add(Convert(item));
				}
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long whole;
				if (e.TryGetInt64(out whole)) {
					return whole;
				}
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
