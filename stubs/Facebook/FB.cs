// Stand-in for the Facebook Unity SDK: init completes, nobody is ever logged in, so login and every
// request (Graph API, app request, feed) answer with a "not logged in" error. App events, canvas
// calls, install publishing and deep links do nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}

	public static class AppEventName
	{
		public const string AchievedLevel = "fb_mobile_level_achieved";
	}

	public static class AppEventParameterName
	{
		public const string Level = "fb_level";
	}
}

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }
	public Texture2D Texture { get; private set; }

	internal FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}
}

public static class FBScreen
{
	public sealed class Layout
	{
	}

	public static Layout Top(float top)
	{
		return new Layout();
	}

	public static Layout Left(float left)
	{
		return new Layout();
	}

	public static Layout CenterVertical()
	{
		return new Layout();
	}

	public static Layout CenterHorizontal()
	{
		return new Layout();
	}
}

public static class FB
{
	const string NotLoggedIn = "not logged in";

	public static bool IsLoggedIn
	{
		get { return false; }
	}

	public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
	{
		// Calls onInitComplete at once, and onHideUnity is never called, unlike the SDK, which
		// calls it when the game is hidden on Canvas.
		onInitComplete();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		refuse(callback);
	}

	public static void Logout()
	{
	}

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, Dictionary<string, string> formData = null)
	{
		refuse(callback);
	}

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, WWWForm formData)
	{
		refuse(callback);
	}

	public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients, string data, string title, Action<FBResult> callback)
	{
		refuse(callback);
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, Action<FBResult> callback)
	{
		refuse(callback);
	}

	/// <summary>
	/// Never invokes callback, whereas the SDK answers it with a result; GetDeepLink does the same.
	/// </summary>
	public static void PublishInstall(Action<FBResult> callback)
	{
	}

	public static void GetDeepLink(Action<FBResult> callback)
	{
	}

	static void refuse(Action<FBResult> callback)
	{
		if (callback != null)
			callback(new FBResult(null, NotLoggedIn));
	}

	public static class AppEvents
	{
		public static void LogEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
		{
		}
	}

	public static class Canvas
	{
		public static void Pay(string product)
		{
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredFullscreenWidth, params FBScreen.Layout[] layoutParams)
		{
		}
	}
}
