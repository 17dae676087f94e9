/*
 * Drives a PIN-based Twitter sign-in screen. Start loads any saved account from PlayerPrefs and
 * shows either the connected view or the connect view. Taps are found by raycasting on mouse-up
 * and handled by the hit object's name. Get PIN starts a request-token coroutine whose callback
 * keeps the token and opens the authorization page. OnGUI then copies keyboard text into the PIN
 * field, and PIN OK starts an access-token coroutine whose callback saves the account. Resetting
 * needs the warning view's OK before the saved keys are deleted.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using Twitter;

public class TwitterAuth : MonoBehaviour {

	public GameObject subMenuController;
	/// <summary>
	/// Seconds the Get PIN button keeps its clicked UV offset before ResetButtonTwitterGetPIN
	/// restores it.
	/// </summary>
	private float buttonUVShiftingDelay = 0.5f;

	public GameObject viewConnect;
	public GameObject viewAuthenticated;
	public GameObject viewWarning;
	public GameObject viewOops;
	public GameObject ButtonTwitterGetPIN;
	public GameObject Step2;
	public TextMesh TwitterNickname;
	
	private RaycastHit[] hits;
	
	public TextMesh TwitterPIN;
	private iPhoneKeyboard twitterKey;
	/// <summary>
	/// Copied from twitterKey on each OnGUI pass and capped at seven characters; it must be
	/// non-empty before an access token is requested.
	/// </summary>
	private string TwitterPINString = string.Empty;
		
	/// <summary>
	/// Set only by a successful request-token callback; its Token is paired with the PIN in the
	/// access-token call.
	/// </summary>
	private RequestTokenResponse m_RequestTokenResponse;
	/// <summary>
	/// Loaded from PlayerPrefs at start and replaced by a successful access-token response; an
	/// empty ScreenName means no account is connected.
	/// </summary>
	private AccessTokenResponse m_AccessTokenResponse;

	/// <summary>
	/// Gates OnGUI's mirroring of keyboard text into the PIN field; cleared once connected or after
	/// a failure.
	/// </summary>
	private bool showGUI = true;
	/// <summary>
	/// Pending confirmation for the warning view; "reset" makes ButtonOK delete the saved account,
	/// and any other value makes it just return to the connect view.
	/// </summary>
	private string action = string.Empty;
	

	void Start()
	{
		// PlayerPrefs.GetString returns an empty string for a missing key, so a device that never
		// connected takes the else branch.
		LoadTwitterUserInfo();
		if (m_AccessTokenResponse.ScreenName != string.Empty) {
			viewAuthenticated.SetActiveRecursively(true);
			viewConnect.SetActiveRecursively(false);
			Step2.SetActiveRecursively(false);
			viewWarning.SetActiveRecursively(false);
			viewOops.SetActiveRecursively(false);
			showGUI = false;
			TwitterNickname.text = m_AccessTokenResponse.ScreenName;
		} else {
			viewConnect.SetActiveRecursively(true);
			Step2.SetActiveRecursively(false);
			viewAuthenticated.SetActiveRecursively(false);
			viewWarning.SetActiveRecursively(false);
			viewOops.SetActiveRecursively(false);
			showGUI = true;
		}
		
	}
	
	void Update()
	{
		if( Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			// RaycastAll returns every collider along the ray, so every named button on the ray is
			// handled in one tap, not only the nearest.
			hits = Physics.RaycastAll(ray,Mathf.Infinity);
			for(int hit=0;hit< hits.Length;hit++)
			{
				switch (hits[hit].transform.name)
				{
				case "ButtonTwitterGetPIN":
					if (!GLOBAL.DISABLESOUND) audio.Play();
					ButtonTwitterGetPIN.GetComponent<UVShifting>().Set(ButtonTwitterGetPIN.GetComponent<UVShifting>().xOffsetClicked,ButtonTwitterGetPIN.GetComponent<UVShifting>().yOffsetClicked);
					subMenuController.GetComponent<SubMenuController>().clicked = true;
					Invoke("ResetButtonTwitterGetPIN",buttonUVShiftingDelay);
					// Runs as a coroutine, so the token arrives later through
					// OnRequestTokenCallback, while Step2 is shown at once whatever the outcome.
					StartCoroutine( API.GetRequestToken( GLOBAL.TWITTER_CONSUMERKEY, GLOBAL.TWITTER_CONSUMERSECRET, new RequestTokenCallback( this.OnRequestTokenCallback ) ) );
					Step2.SetActiveRecursively(true);
					showGUI = true;
					break;
				case "ButtonTwitterPINOK":
					if (!GLOBAL.DISABLESOUND) audio.Play();
					// Needs both a typed PIN and a token from the earlier Get PIN step; otherwise
					// the tap only plays the sound.
					if (TwitterPINString != string.Empty && m_RequestTokenResponse.Token != string.Empty)
					  StartCoroutine( API.GetAccessToken( GLOBAL.TWITTER_CONSUMERKEY, GLOBAL.TWITTER_CONSUMERSECRET, m_RequestTokenResponse.Token, TwitterPINString, new AccessTokenCallback( this.OnAccessTokenCallback ) ) );
					break;
				case "ButtonResetTwitter":
					if (!GLOBAL.DISABLESOUND) audio.Play();
					viewConnect.SetActiveRecursively(false);
					viewAuthenticated.SetActiveRecursively(false);
					viewWarning.SetActiveRecursively(true);
					viewOops.SetActiveRecursively(false);
					// Nothing is deleted yet; ButtonOK on the warning view performs the reset, and
					// ButtonCancel abandons it.
					action = "reset";
					break;
				case "ButtonOopsOK":
					if (!GLOBAL.DISABLESOUND) audio.Play();
					viewConnect.SetActiveRecursively(true);
					viewAuthenticated.SetActiveRecursively(false);
					viewWarning.SetActiveRecursively(false);
					viewOops.SetActiveRecursively(false);
					showGUI = true;
					subMenuController.GetComponent<SubMenuController>().clicked = true;
					Invoke("ResetClickVariable",1f);
					action = string.Empty;
					break;
				case "ButtonCancel":
					if (!GLOBAL.DISABLESOUND) audio.Play();
					viewConnect.SetActiveRecursively(false);
					viewAuthenticated.SetActiveRecursively(true);
					viewWarning.SetActiveRecursively(false);
					viewOops.SetActiveRecursively(false);
					subMenuController.GetComponent<SubMenuController>().clicked = true;
					Invoke("ResetClickVariable",1f);
					action = string.Empty;
					break;
				case "ButtonOK":
					if (!GLOBAL.DISABLESOUND) audio.Play();
					// Only the reset path clears saved data; these keys are the ones
					// LoadTwitterUserInfo reads and OnAccessTokenCallback writes.
					if (action == "reset")
						{
						// Reset user info...
						PlayerPrefs.DeleteKey( GLOBAL.PLAYER_PREFS_TWITTER_USER_ID );
						PlayerPrefs.DeleteKey( GLOBAL.PLAYER_PREFS_TWITTER_USER_SCREEN_NAME );
						PlayerPrefs.DeleteKey( GLOBAL.PLAYER_PREFS_TWITTER_USER_TOKEN );
						PlayerPrefs.DeleteKey( GLOBAL.PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET );
						PlayerPrefs.Save();
						Debug.Log( "Successfully deleted Twitter configuration" );
						}
					action = string.Empty;
					viewConnect.SetActiveRecursively(true);
					Step2.SetActiveRecursively(false);
					viewAuthenticated.SetActiveRecursively(false);
					viewWarning.SetActiveRecursively(false);
					viewOops.SetActiveRecursively(false);
					subMenuController.GetComponent<SubMenuController>().clicked = true;
					Invoke("ResetClickVariable",1f);
					break;
				case "TwitterPINTextfield":
					if (!GLOBAL.DISABLESOUND) audio.Play();
					// Opens a fresh on-screen keyboard; OnGUI reads its text from then on.
					twitterKey = iPhoneKeyboard.Open("", iPhoneKeyboardType.ASCIICapable, false, false, false);
					break;
				}
			}
		}
	}
	
	void ResetClickVariable()
	{
		subMenuController.GetComponent<SubMenuController>().clicked = false;
	}
	
	/// <summary>
	/// Runs through Invoke after buttonUVShiftingDelay, restoring the normal offset and releasing
	/// the sub menu's click flag.
	/// </summary>
	void ResetButtonTwitterGetPIN()
	{
		ButtonTwitterGetPIN.GetComponent<UVShifting>().Set(ButtonTwitterGetPIN.GetComponent<UVShifting>().xOffsetNormal,ButtonTwitterGetPIN.GetComponent<UVShifting>().yOffsetNormal);
		ResetClickVariable();
	}
	
	void OnGUI()
	{
		// Mirrors the keyboard only during the PIN step: after a request token has arrived and a
		// keyboard has been opened.
		if (showGUI && (m_RequestTokenResponse != null && m_RequestTokenResponse.Token != string.Empty) && twitterKey != null)
		{
		    TwitterPINString = twitterKey.text;
			// Typing 12345678, for example, keeps 1234567.
			if (TwitterPINString.Length > 7)
				TwitterPINString = TwitterPINString.Substring(0,7);
			// An empty entry shows the placeholder "PIN"; nothing is sent for it.
			if (string.IsNullOrEmpty(TwitterPINString))
			TwitterPIN.text = "PIN";
			else
			TwitterPIN.text = TwitterPINString;
		}		
	}
	
	private void LoadTwitterUserInfo()
	{
		m_AccessTokenResponse = new AccessTokenResponse();
		m_AccessTokenResponse.UserId = PlayerPrefs.GetString( GLOBAL.PLAYER_PREFS_TWITTER_USER_ID );
		m_AccessTokenResponse.ScreenName = PlayerPrefs.GetString( GLOBAL.PLAYER_PREFS_TWITTER_USER_SCREEN_NAME );
		m_AccessTokenResponse.Token = PlayerPrefs.GetString( GLOBAL.PLAYER_PREFS_TWITTER_USER_TOKEN );
		m_AccessTokenResponse.TokenSecret = PlayerPrefs.GetString( GLOBAL.PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET );
		// Missing keys leave empty strings in m_AccessTokenResponse; this check only decides
		// whether to log.
		if( !string.IsNullOrEmpty( m_AccessTokenResponse.UserId ) &&
			!string.IsNullOrEmpty( m_AccessTokenResponse.ScreenName ) &&
			!string.IsNullOrEmpty( m_AccessTokenResponse.Token ) &&
			!string.IsNullOrEmpty( m_AccessTokenResponse.TokenSecret ) )
		{
			string message = "LoadTwitterUserInfo - succeeded";
			message += "\n    UserId : " + m_AccessTokenResponse.UserId;
			message += "\n    ScreenName : " + m_AccessTokenResponse.ScreenName;
			Debug.Log( message );
		}
	}
	
	private void OnRequestTokenCallback( bool success, RequestTokenResponse response )
	{
		if( success )
		{
			string message = "OnRequestTokenCallback - succeeded";
			message += "\n    Token : " + response.Token;
			Debug.Log( message );
			
			// Kept for the PIN step, where ButtonTwitterPINOK sends its Token with the typed PIN.
			m_RequestTokenResponse = response;
			API.OpenAuthorizationPage( response.Token );
		}
		else
		{
			Debug.Log( "OnRequestTokenCallback - failed." );
			viewConnect.SetActiveRecursively(false);
			viewAuthenticated.SetActiveRecursively(false);
			viewWarning.SetActiveRecursively(false);
			viewOops.SetActiveRecursively(true);
			showGUI = false;
		}
	}
	
	private void OnAccessTokenCallback( bool success, AccessTokenResponse response )
	{
		if( success )
		{
			string message = "OnAccessTokenCallback - succeeded";
			message += "\n    UserId : " + response.UserId;
			message += "\n    ScreenName : " + response.ScreenName;
			Debug.Log( message );
			
			// Persisted below under the same keys Start reads, so the next launch opens in the
			// connected view.
			m_AccessTokenResponse = response;
			
			// Save it to PlayerPrefs
			PlayerPrefs.SetString( GLOBAL.PLAYER_PREFS_TWITTER_USER_ID, response.UserId );
			PlayerPrefs.SetString( GLOBAL.PLAYER_PREFS_TWITTER_USER_SCREEN_NAME, response.ScreenName );
			PlayerPrefs.SetString( GLOBAL.PLAYER_PREFS_TWITTER_USER_TOKEN, response.Token );
			PlayerPrefs.SetString( GLOBAL.PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET, response.TokenSecret );
			PlayerPrefs.Save();
			viewConnect.SetActiveRecursively(false);
			viewAuthenticated.SetActiveRecursively(true);
			viewWarning.SetActiveRecursively(false);
			viewOops.SetActiveRecursively(false);
			TwitterNickname.text = response.ScreenName;
		}
		else
		{
			// Shows the Oops view; ButtonOopsOK then returns to the connect view and turns the PIN
			// GUI back on.
			Debug.Log( "OnAccessTokenCallback - failed." );
			viewConnect.SetActiveRecursively(false);
			viewAuthenticated.SetActiveRecursively(false);
			viewWarning.SetActiveRecursively(false);
			viewOops.SetActiveRecursively(true);
			showGUI = false;
		}
	}
}
