// Stand-in for the Soomla profile (social sign-in) plug-in. Initialize reports initialized; Login logs the
// player in at once and reports login finished; Like and UpdateStatus print what they would post.
using System;
using UnityEngine;

namespace Soomla
{
	public class Reward { }
}

namespace Soomla.Misc { }

namespace Soomla.Profile
{
	public enum Provider { FACEBOOK }

	public class UserProfile
	{
		public UserProfile(Provider provider) { this.Provider = provider; }

		public Provider Provider { get; private set; }
	}

	public static class ProfileEvents
	{
		public static Action OnSoomlaProfileInitialized;
		public static Action<UserProfile, string> OnLoginFinished;
		public static Action<Provider, string, string> OnLoginFailed;
		public static Action<Provider, string> OnLoginCancelled;
		public static Action<Provider> OnLogoutFinished;
	}

	public static class SoomlaProfile
	{
		static bool loggedIn;

		internal static void reset()
		{
			loggedIn = false;
			ProfileEvents.OnSoomlaProfileInitialized = null;
			ProfileEvents.OnLoginFinished = null;
			ProfileEvents.OnLoginFailed = null;
			ProfileEvents.OnLoginCancelled = null;
			ProfileEvents.OnLogoutFinished = null;
		}

		public static void Initialize()
		{
			if (ProfileEvents.OnSoomlaProfileInitialized != null) ProfileEvents.OnSoomlaProfileInitialized();
		}

		public static bool IsLoggedIn(Provider provider) { return loggedIn; }

		public static void Login(Provider provider, string payload, Reward reward)
		{
			// Login succeeds at once with no provider sign-in, and the failure and cancel events
			// never fire; IsLoggedIn then gives true whatever provider is asked.
			loggedIn = true;
			Engine.print("social: logged in to " + provider);
			if (ProfileEvents.OnLoginFinished != null) ProfileEvents.OnLoginFinished(new UserProfile(provider), payload);
		}

		public static void Like(Provider provider, string pageId, Reward reward)
		{
			Engine.print("social: " + provider + " like of page " + pageId);
		}

		public static void UpdateStatus(Provider provider, string status, string payload, Reward reward)
		{
			Engine.print("social: " + provider + " status \"" + status + "\"");
		}
	}
}
