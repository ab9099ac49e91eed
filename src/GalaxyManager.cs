/*
 * Keeps a single persistent GOG Galaxy peer alive, initializing the SDK, creating global
 * listeners, signing the user in and pumping SDK callbacks every frame. Sign-in takes one of two
 * paths. On Steam builds, a Steam encrypted app ticket is requested and, once it arrives, passed
 * to SignInSteam. On GOG builds, SignInGalaxy is called directly. Either path then runs
 * TestGalaxySignedIn, which polls for about two seconds and retries a limited number of times. The
 * nested listeners report back into GameController: auth events can switch a GOG build to another
 * available platform, and lobby events go to networkManagerUWP.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Galaxy.Api;
using Steamworks;
 
public class GalaxyManager : MonoBehaviour {
    /// <summary>
    /// Credentials handed to InitParams in Init.
    /// </summary>
    private readonly string clientID = "YOUR_GALAXY_CLIENT_ID";
    private readonly string clientSecret = "YOUR_GALAXY_CLIENT_SECRET";

    public static GalaxyManager Instance;

    /// <summary>
    /// Static so that the nested AuthenticationListener can write it when authentication succeeds.
    /// </summary>
    private static GalaxyID myGalaxyID;
    public GalaxyID MyGalaxyID
    {
        get { return myGalaxyID; }
    }
 
    /// <summary>
    /// True only when GalaxyInstance.Init returned without throwing.
    /// </summary>
    private bool galaxyFullyInitialized;
    public bool GalaxyFullyInitialized
    {
        get { return galaxyFullyInitialized;  }
    }

    public AuthenticationListener authListener;
    private GameController gc;
    private LobbyCreatedListener lobbyCreatedListener;
    private LobbyListListener lobbyListListener;
    private LobbyEnteredListener lobbyEnteredListener;
    private LobbyDataListener lobbyDataListener;
    private UserStatsAndAchievementsRetrieveListener achievementRetrieveListener;
    protected Callback<EncryptedAppTicketResponse_t> Callback_encryptedAppTicketResponse;
    /// <summary>
    /// Created in ListenersInit only on non-UWP, non-GDK builds; SignIn uses it only under the same
    /// conditions, so it is never null there.
    /// </summary>
    private CallResult<EncryptedAppTicketResponse_t> OnEncryptedAppTicketResponseCallResult;
 
    #region MonoBehaviour
 
    private void Awake()
    {
        gc = GameController.gameController;

        // The first instance becomes the singleton and survives scene loads. Destroy(this) removes
        // only the duplicate component, not its GameObject.
        if (Instance == null)
        {
            // We're the first manager ever
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Wrong reference, destroy ourselves!
            Destroy(this);
        }
    }
 
    private void OnEnable()
    {
        // OnEnable runs on every enable, so init and sign-in repeat; the null checks in
        // ListenersInit stop listeners from being created twice.
        StartCoroutine (RealEnable ());
    }

    private IEnumerator RealEnable () {
        Init();
        ListenersInit();
        SignIn();
        yield return null;
    }
 
    private void Update()
    {
        // Listener callbacks are delivered from here, so none fire unless this runs each frame.
        GalaxyInstance.ProcessData();
    }
 
    private void OnDisable()
    {
    }

    private void OnDestroy()
    {
        // Duplicate components must not shut down the SDK that the singleton still uses.
        if (Instance != this)
            return;
        GalaxyInstance.Shutdown(true);
        Instance = null;

        Destroy(this);
    }
 
    #endregion // MonoBehaviour

    #region Helpers
 
    private void ListenersInit()
    {
	    // Each listener is created once and kept in a field, so it lives as long as the manager.
	    if (authListener == null)
	    {
		    authListener = new AuthenticationListener();
	    }

	    if (lobbyCreatedListener == null)
	    {
		    lobbyCreatedListener = new LobbyCreatedListener();
	    }
		if (lobbyListListener == null) {
			lobbyListListener = new LobbyListListener();
		}
		if (lobbyEnteredListener == null) {
			lobbyEnteredListener = new LobbyEnteredListener();
		}
		if (lobbyDataListener == null) {
			lobbyDataListener = new LobbyDataListener();
		}
		if (achievementRetrieveListener == null) {
			achievementRetrieveListener = new UserStatsAndAchievementsRetrieveListener ();
		}

		Debug.Log ("ListenersInit");
		if (!gc.usingUWP && !gc.usingGDK) {
			OnEncryptedAppTicketResponseCallResult = CallResult<EncryptedAppTicketResponse_t>.Create(OnEncryptedAppTicketResponse);
		}
    }
 
    private void ListenersDispose()
    {
	    // The null checks allow disposal after only some listeners were created.
	    if (authListener != null)
	    {
		    authListener.Dispose();
	    }

	    if (lobbyCreatedListener != null)
	    {
		    lobbyCreatedListener.Dispose();
	    }

		if (lobbyListListener != null) {
			lobbyListListener.Dispose ();
		}
		if (lobbyEnteredListener != null) {
			lobbyEnteredListener.Dispose ();
		}
		if (lobbyDataListener != null) {
			lobbyDataListener.Dispose ();
		}
		if (achievementRetrieveListener != null) {
			achievementRetrieveListener.Dispose ();
		}
    }

    private void Init()
    {
        InitParams initParams = new InitParams(clientID, clientSecret);
        Debug.Log("Initializing GalaxyPeer instance...");
        
        // An init failure is logged, not rethrown. With galaxyFullyInitialized false,
        // TestGalaxySignedIn can never succeed.
        try
        {
            GalaxyInstance.Init(initParams);
            galaxyFullyInitialized = true;
        }
        catch (GalaxyInstance.Error e)
        {
            Debug.LogWarning("Init failed for reason " + e);
            galaxyFullyInitialized = false;
        }
    }

	/// <summary>
	/// Counts retries in TestGalaxySignedIn across the manager's life; it is never reset, so at
	/// most 5 retries happen in total.
	/// </summary>
	public int signInTries = 0;
	
    private void SignIn()
    {
        Debug.Log("Signing user in...");
       
        try
        {
	        // Non-GOG builds use the Steam ticket path, and only on non-UWP, non-GDK builds with
	        // Steam initialized; otherwise nothing is signed in here.
	        if (!gc.usingGog) {
		        if (!gc.usingUWP && !gc.usingGDK && SteamManager.Initialized) {
			        Debug.Log("Steam Galaxy Sign In");
			        // No extra data goes into the ticket; the response arrives through the call
			        // result and is handled by OnEncryptedAppTicketResponse.
			        var request = SteamUser.RequestEncryptedAppTicket (null, 0);
			        OnEncryptedAppTicketResponseCallResult.Set (request);
		        }
	        }
	        else {
		        Debug.Log("Gog Galaxy Sign In");
		        GalaxyInstance.User().SignInGalaxy();
		        StartCoroutine (TestGalaxySignedIn ());
	        }
        }
        catch (GalaxyInstance.Error e)
        {
            Debug.LogWarning("SignIn failed for reason " + e);
        }
    }

    private IEnumerator TestGalaxySignedIn (){
	    Debug.Log ("Initializing Galaxy SDK...");
	    bool isSignedIn = false;
	    // Twenty checks at 0.1 s intervals give about 2 s per round. Success requires both a
	    // completed init and a signed-in user.
	    for (int i = 1; i <= 20; i++) {
		    if (Instance.GalaxyFullyInitialized && Instance.IsSignedIn (true)) {
			    Debug.Log ("Signed In: "+i);
			    isSignedIn = true;
		    }
		    if (isSignedIn)
			    break;
		    yield return new WaitForSeconds (0.1f);
	    }
	    if (!isSignedIn) {
		    Debug.Log ("Failed to initiate Galaxy");
		    yield return null;
		    // Each retry calls SignInGalaxy, even when the first attempt went through SignInSteam,
		    // and then starts a fresh polling round.
		    if (signInTries < 5) {
			    signInTries++;
			    try {
				    GalaxyInstance.User().SignInGalaxy();
			    }
			    catch {}
			    StartCoroutine (TestGalaxySignedIn ());
			}
		}
    }

    /// <summary>
    /// Logs the logged-on state one second after a Steam-ticket sign-in.
    /// </summary>
    private IEnumerator Testt () {
	    yield return new WaitForSeconds (1);
	    Debug.Log ("OnEncryptedAppTicketResponse 2: "+GalaxyInstance.User().IsLoggedOn());
    }

    private IEnumerator Testt2 () {
	    yield return new WaitForSeconds (1);
	    byte[] appTicket = BitConverter.GetBytes (21572);
	    var request = SteamUser.RequestEncryptedAppTicket (appTicket, appTicket.Length);
	    OnEncryptedAppTicketResponseCallResult.Set (request);
	    Debug.LogError ("SteamUser.RequestEncryptedAppTicket("+appTicket+", "+appTicket.Length+") : "+request);
    }
 
    private void OnEncryptedAppTicketResponse2(EncryptedAppTicketResponse_t pCallback, bool bIOFailure) {
	    byte[] pTicket = new byte[1024];
	    uint pcbTicket;
	    var get = SteamUser.GetEncryptedAppTicket(pTicket, pTicket.Length, out pcbTicket);

	    GalaxyInstance.User().SignInSteam(pTicket, pcbTicket, SteamFriends.GetPersonaName());
	    Debug.LogError ("RESPONSE: "+GalaxyInstance.User().IsLoggedOn()+" - "+get+" - "+pTicket+" - "+pcbTicket+" - "+pCallback.m_eResult + " - "+154);
	    Debug.LogError (SteamUtils.GetAppID());
    }

    private void OnEncryptedAppTicketResponse(EncryptedAppTicketResponse_t pCallback, bool bIOFailure) {
	    string pName = SteamFriends.GetPersonaName();

	    byte[] pTicket = new byte[1024];
	    // A failed request or ticket fetch returns quietly without starting TestGalaxySignedIn, so
	    // that path is never retried.
	    if (pCallback.m_eResult != EResult.k_EResultOK)
		    return;
	    uint pcbTicket;
	    // pcbTicket receives the real ticket length inside the 1024-byte buffer. For example, a
	    // 240-byte ticket yields 240, and only those bytes are sent to SignInSteam.
	    if (!SteamUser.GetEncryptedAppTicket(pTicket, pTicket.Length, out pcbTicket))
		    return;
	    GalaxyInstance.User().SignInSteam(pTicket, pcbTicket, pName);
	    Debug.Log ("OnEncryptedAppTicketResponse: "+GalaxyInstance.User().IsLoggedOn()+" - - "+pCallback.m_eResult + " - "+154);
	    StartCoroutine (TestGalaxySignedIn ());
	    StartCoroutine (Testt ());
    }
    
	#endregion  // Helpers

	#region Public

	/// <summary>
	/// Checks whether user was successfully signed in into Galaxy backend.
	/// </summary>
	/// <param name="silent">disables debug output of messages when true</param>
	public bool IsSignedIn(bool silent = false)
	{
		// Returns false both when the user is not signed in and when the SDK throws; silent only
		// suppresses logging.
		bool isSignedIn = false;

		if (!silent)
			Debug.Log("Checking SignedIn status...");

		try
		{
			isSignedIn = GalaxyInstance.User().SignedIn();
			if (!silent)
				Debug.Log("User SignedIn: " + isSignedIn);
		}
		catch (GalaxyInstance.Error e)
		{
			if (!silent)
				Debug.LogWarning("Could not check user signed in status for reason " + e);
		}

		return isSignedIn;
	}

	/// <summary>
	/// Checks whether user was successfully authorized with Galaxy backend.
	/// Default listeners set authorized flag when relevant callback is received.
	/// </summary>
	/// <param name="silent">disables debug output of messages when true</param>
	public bool IsLoggedOn(bool silent = false)
	{
		// As with IsSignedIn, an SDK error reads as false.
		bool isSignedIn = false;

		if (!silent)
			Debug.Log("Checking LoggedOn status...");

		try
		{
			isSignedIn = GalaxyInstance.User().IsLoggedOn();
			if (!silent)
				Debug.Log("User logged on: " + isSignedIn);
		}
		catch (GalaxyInstance.Error e)
		{
			if (!silent)
				Debug.LogWarning("Could not check user logged on status for reason " + e);
		}

		return isSignedIn;
	}

	/// <summary>
	/// Checks if DLC is installed.
	/// </summary>
	/// <param name="productID">ID of the DLC</param>
	public bool IsDlcInstalled(ulong productID)
	{
		// An SDK error reads as not installed.
		bool dlcInstalled=false;

		Debug.Log("Checking is DLC "+productID+" installed");

		try
		{
			dlcInstalled = GalaxyInstance.Apps().IsDlcInstalled(productID);
			Debug.Log("DLC " + productID + " installed " + dlcInstalled);
		}
		catch (GalaxyInstance.Error e)
		{
			Debug.LogWarning("Could not check is DLC " + productID + " installed for reason " + e);
		}

		return dlcInstalled;
	}

	/// <summary>
	/// Gets a current game language.
	/// </summary>
	/// <returns>The current game language.</returns>
	public string GetCurrentGameLanguage()
	{
		// Stays null if the SDK throws, so callers must handle a null language.
		string language = null;

		Debug.Log("Checking current game language");

		try
		{
			language = GalaxyInstance.Apps().GetCurrentGameLanguage();
			Debug.Log("Current game language is " + language);
		}
		catch (GalaxyInstance.Error e)
		{
			Debug.Log("Could not check current game language for reason " + e);
		}

		return language;
	}

	#endregion // Public

	#region Nested

	/// <summary>
	/// Each auth event on a GOG build without debugControls turns off usingGog. UWP/GDK builds are
	/// tried first; otherwise, if Steam is initialized, usingSteamReal is set as well.
	/// </summary>
	public class AuthenticationListener : GlobalAuthListener
    {
	    /// <summary>
	    /// Read when the listener is constructed in ListenersInit, after Awake has taken the
	    /// GameController.
	    /// </summary>
	    private GameController myGc = GameController.gameController;
        public override void OnAuthSuccess()
        {
	        if (myGc.usingGog && GameController.gameController.debugControls == false) {
		        if (myGc.usingUWP || myGc.usingGDK) {
			        Debug.LogError("Reverting to using UWP/GDK A");
					myGc.usingGog = false;
		        }
		        else if (SteamManager.Initialized) {
			        Debug.LogError("Reverting to using Steam A");
			        myGc.sessionDataBig.usingSteamReal = true;
					myGc.usingGog = false;
		        }
	        }
            Debug.Log("Successfully signed in");
            // myGalaxyID is set only on success, so it stays unset after a failure or a loss.
            myGalaxyID = GalaxyInstance.User().GetGalaxyID();
        }
 
        public override void OnAuthFailure(FailureReason failureReason)
        {
	        if (myGc.usingGog && myGc.debugControls == false) {
		        if (myGc.usingUWP || myGc.usingGDK) {
			        Debug.LogError("Reverting to using UWP/GDK B");
					myGc.usingGog = false;
		        }
		        else if (SteamManager.Initialized) {
			        Debug.LogError("Reverting to using Steam B");
			        myGc.sessionDataBig.usingSteamReal = true;
					myGc.usingGog = false;
		        }
	        }
            Debug.LogWarning("Failed to sign in for reason " + failureReason);
        }
 
        public override void OnAuthLost()
        {
	        if (myGc.usingGog && myGc.debugControls == false) {
		        if (myGc.usingUWP || myGc.usingGDK) {
			        Debug.LogError("Reverting to using UWP/GDK C");
					myGc.usingGog = false;
		        }
		        else if (SteamManager.Initialized) {
			        Debug.LogError("Reverting to using Steam C");
			        myGc.sessionDataBig.usingSteamReal = true;
					myGc.usingGog = false;
		        }
	        }
            Debug.LogWarning("Authorization lost");
        }
	}

	#region LobbyCreated

	private class LobbyCreatedListener : GlobalLobbyCreatedListener
	{
		public override void OnLobbyCreated(GalaxyID lobbyID, LobbyCreateResult _result)
		{
			Debug.Log ("OnLobbyCreated "+lobbyID+" - "+_result);
			// The result is only logged; the lobby id is forwarded whether or not creation
			// succeeded.
			switch (_result) {
			case LobbyCreateResult.LOBBY_CREATE_RESULT_SUCCESS:
				Debug.Log ("Lobby created -- SUCCESS!");
				break;
			case LobbyCreateResult.LOBBY_CREATE_RESULT_ERROR:
				Debug.Log ("Lobby created -- failure ...");
				break;
			}
			GameController.gameController.networkManagerUWP.OnLobbyCreatedGog (lobbyID.GetRealID());
		}
	}

	#endregion //LobbyCreated

	#region LobbyList

	private class LobbyListListener : GlobalLobbyListListener
	{
		public override void OnLobbyList(uint count, LobbyListResult result)
		{
			if (result == LobbyListResult.LOBBY_LIST_RESULT_SUCCESS)
			{
				Debug.Log("Retrieved Lobby List " + count);
			}
			else
			{
				Debug.LogWarning("OnLobbyList failure reason: " + result);
			}
			// The count is forwarded even when the list request failed.
			GameController.gameController.networkManagerUWP.OnGetLobbiesListGog (count);
		}
	}

	#endregion //LobbyList

	#region LobbyEntered

	private class LobbyEnteredListener : GlobalLobbyEnteredListener
	{
		public override void OnLobbyEntered(GalaxyID lobbyID, LobbyEnterResult _result)
		{
			switch (_result) {
			case LobbyEnterResult.LOBBY_ENTER_RESULT_SUCCESS:
				Debug.Log ("Entered Lobby");
				break;
			case LobbyEnterResult.LOBBY_ENTER_RESULT_DOES_NOT_EXIST:
				Debug.LogError ("Lobby does not exist");
				break;
			case LobbyEnterResult.LOBBY_ENTER_RESULT_FULL:
				Debug.LogError ("Lobby is full");
				break;
			case LobbyEnterResult.LOBBY_ENTER_RESULT_ERROR:
				Debug.LogError ("Unspecified error");
				break;
			}
			// The lobby id is forwarded for every result, including failures.
			GameController.gameController.networkManagerUWP.OnLobbyEnteredGog (lobbyID.GetRealID());
		}
	}

	#endregion //LobbyEntered

	#region LobbyData

	private class LobbyDataListener : GlobalLobbyDataListener
	{
		public override void OnLobbyDataUpdated (GalaxyID lobbyID, GalaxyID memberID) {
			// Only updates with a zero member id reach OnGetLobbyInfoGog; updates for individual
			// members are ignored.
			if (memberID == new GalaxyID (0)) {
				GameController.gameController.networkManagerUWP.OnGetLobbyInfoGog (lobbyID.GetRealID());
			}
		}
	}

	#endregion //Lobby DataListener

	#region UserStatsAndAchievementsRetrieve
	private class UserStatsAndAchievementsRetrieveListener : GlobalUserStatsAndAchievementsRetrieveListener
	{
		public bool retrieved;

		public override void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID)
		{
			// Success sets both this flag and the unlocks flag; failure clears only this one.
			retrieved = true;
			GameController.gameController.unlocks.retrievedUserStatsAndAchievementsGog = true;
			Debug.Log("User " + userID + " stats and achievements retrieved");
		}

		public override void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, IUserStatsAndAchievementsRetrieveListener.FailureReason failureReason)
		{
			retrieved = false;
			Debug.LogWarning("User " + userID + " stats and achievements could not be retrieved, for reason " + failureReason);
		}
	}
	#endregion // UserStatsAndAchievementsRetrieve

	#endregion // Nested
}
