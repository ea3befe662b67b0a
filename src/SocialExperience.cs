/*
 * Connects the like and share buttons to the Soomla Profile API for Facebook. On a click, a
 * logged-in user gets the action at once. Otherwise, once the profile is initialized, the click
 * sets a pending flag and starts a login. The login-finished handler then takes that flag and
 * performs the action. Failure, cancel and logout clear the flags. The event handlers are kept in
 * fields so OnDestroy can unsubscribe them from the static events.
 */
using UnityEngine;
using Soomla;
using Soomla.Misc;
using Soomla.Profile;

public class SocialExperience : MonoBehaviour
{
	public UIButton likeUs;
	public UIButton shareFacebook;
	public UILabel errormsg;
	/// <summary>
	/// isInit is set only by the initialized event. isLiking and isSharing mark an action waiting
	/// on a login that a click started.
	/// </summary>
	private bool isInit = false;
	private bool isLiking  = false;
	private bool isSharing = false;
	// Kept so OnDestroy can take them off the static events again.
	private System.Action onInitialized;
	private System.Action<UserProfile, string> onLoginFinished;
	private System.Action<Provider, string, string> onLoginFailed;
	private System.Action<Provider, string> onLoginCancelled;
	private System.Action<Provider> onLogoutFinished;

	private Provider targetProvider = Provider.FACEBOOK;
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get (likeUs.gameObject).onClick += this.OnLikeUsClick;
		UIEventListener.Get (shareFacebook.gameObject).onClick += this.OnShareClick;

		// Each lambda is assigned to its field as it is added, so the same delegate instance can
		// be removed later.
		ProfileEvents.OnSoomlaProfileInitialized += onInitialized = () => {
			isInit= true;
		};

		ProfileEvents.OnLoginFinished += onLoginFinished = (UserProfile, payload) => {
			// isLiking is tested first. If both flags are set, only the like runs and isSharing
			// stays set for a later login.
			if (isLiking)
			{
				isLiking = false;
				
				SoomlaProfile.Like(targetProvider, "YOUR_FACEBOOK_PAGE_ID", null);
			}
			else if (isSharing)
			{
				isSharing = false;

				SoomlaProfile.UpdateStatus(targetProvider, "new status", "", null);
			}
		};
		
		// Clearing both flags here means a later login started elsewhere does not replay a stale
		// like or share.
		ProfileEvents.OnLoginFailed += onLoginFailed = (provider, arg2, arg3) => {
			isLiking = false;
			isSharing = false;
		};
		
		ProfileEvents.OnLoginCancelled += onLoginCancelled = (provider, arg2) => {
			isLiking = false;
			isSharing = false;
		};
		
		ProfileEvents.OnLogoutFinished += onLogoutFinished = (obj) => {
			isLiking = false;
			isSharing = false;
		};
		// Initialize is called after every subscription, so isInit is set even if the initialized
		// event fires during this call.
		SoomlaProfile.Initialize ();	
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
	}

	void OnDestroy ()
	{
		ProfileEvents.OnSoomlaProfileInitialized -= onInitialized;
		ProfileEvents.OnLoginFinished -= onLoginFinished;
		ProfileEvents.OnLoginFailed -= onLoginFailed;
		ProfileEvents.OnLoginCancelled -= onLoginCancelled;
		ProfileEvents.OnLogoutFinished -= onLogoutFinished;
	}


	void OnLikeUsClick (GameObject o)
	{
		Debug.Log("Like Clicked");
				
		// There are three cases: act now if logged in, start a login if initialized, or only
		// report the state.
		if (SoomlaProfile.IsLoggedIn (targetProvider)) {
			errormsg.text = "Liking";
			SoomlaProfile.Like (targetProvider, "YOUR_FACEBOOK_PAGE_ID", null);
		} else if (isInit) {
			
			errormsg.text = "Logging in";		
			isLiking = true;
			SoomlaProfile.Login (targetProvider, null, null);
		}else
		{
			errormsg.text = "not yet Init";
		}
	}

	void OnShareClick (GameObject o)
	{
		Debug.Log("SHare Clicked");
		if (SoomlaProfile.IsLoggedIn (targetProvider)) {
			errormsg.text = "Sharing";
			SoomlaProfile.UpdateStatus (targetProvider, "new status", "", null);
			// The share reward is paid once.
			if (!Preferences.hasFBShared ()) {
				Preferences.shareFB ();
				Preferences.addCoins(20000);
			}
		} else if (isInit) {			
			errormsg.text = "share login";
			isSharing = true;
			SoomlaProfile.Login (targetProvider, null, null);
		}else
		{
			errormsg.text = "Init is false";
		}
	}

	void OnInviteFriendsClick (GameObject o)
	{}

}
