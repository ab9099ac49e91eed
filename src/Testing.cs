/*
 * Signs the user into the Galaxy SDK using a Steam encrypted app ticket. Start initialises Galaxy,
 * creates the auth listener and requests a ticket from Steam; when Steam answers,
 * OnEncryptedAppTicketResponse passes the ticket and persona name to SignInSteam and starts
 * TestGalaxySignedIn, which polls IsSignedIn. One instance lives across scene loads through the
 * static Instance.
 */
using Galaxy.Api;
using System.Collections;
using UnityEngine;

public class Testing : MonoBehaviour
{
    private readonly string clientID = "YOUR_CLIENT_ID";
    private readonly string clientSecret = "YOUR_CLIENT_SECRET";

    private bool galaxyFullyInitialized;
    
    public bool GalaxyFullyInitialized { get => galaxyFullyInitialized;}

    /// <summary>
    /// Held in a field so the CallResult stays referenced until Steam delivers the ticket response.
    /// </summary>
    Steamworks.CallResult<Steamworks.EncryptedAppTicketResponse_t> OnEncryptedAppTicketResponseCallResult;

    public AuthenticationListener authListener;

    public static Testing Instance;


    /// <summary>
    /// The first instance becomes Instance and persists across scenes; later instances destroy only
    /// this component, not their GameObject.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(this);
        }
    }

    void Start()
    {
        // Galaxy is initialised first because the ticket callback and IsSignedIn both call
        // GalaxyInstance.User().
        GalaxyInstance.Init(new InitParams(clientID, clientSecret));

        authListener = new AuthenticationListener();

        OnEncryptedAppTicketResponseCallResult = Steamworks.CallResult<Steamworks.EncryptedAppTicketResponse_t>.Create(OnEncryptedAppTicketResponse);
        // The ticket is requested with no attached data (null, 0), and the returned call handle is
        // bound to the handler on the next line.
        Steamworks.SteamAPICall_t hSteamAPICall = Steamworks.SteamUser.RequestEncryptedAppTicket(null, 0);
        OnEncryptedAppTicketResponseCallResult.Set(hSteamAPICall, null);
    }

    /// <summary>
    /// Runs when Steam answers the ticket request. A non-OK result or a failed ticket copy ends it
    /// without logging; otherwise the ticket and its actual length go to Galaxy.
    /// </summary>
    void OnEncryptedAppTicketResponse(Steamworks.EncryptedAppTicketResponse_t pCallback, bool bIOFailure)
    {
        string personaName = Steamworks.SteamFriends.GetPersonaName();

        // GetEncryptedAppTicket fills this 1024-byte buffer and reports the real length in
        // encryptedAppTicketSize, which is what SignInSteam receives.
        var encryptedAppTicket = new byte[1024];
        if (pCallback.m_eResult != Steamworks.EResult.k_EResultOK) { return; }
        uint encryptedAppTicketSize;
        if (!Steamworks.SteamUser.GetEncryptedAppTicket(encryptedAppTicket, encryptedAppTicket.Length, out encryptedAppTicketSize))
        {
            return;
        }

        GalaxyInstance.User().SignInSteam(encryptedAppTicket, encryptedAppTicketSize, personaName);
        Debug.LogError("RESPONSE: " + GalaxyInstance.User().IsLoggedOn() + " -  - " + pCallback.m_eResult + " - " + 154);

        // The sign-in outcome is checked by polling in the coroutine rather than here.
        StartCoroutine(TestGalaxySignedIn());
    }

    /// <summary>
    /// Returns Galaxy's SignedIn state, or false when Galaxy throws GalaxyInstance.Error; silent
    /// suppresses every log line.
    /// </summary>
    public bool IsSignedIn(bool silent = false)
    {
        bool isSignedIn = false;

        if (!silent)
        {
            Debug.Log("Checking SignedIn status...");
        }

        try
        {
            isSignedIn = GalaxyInstance.User().SignedIn();
            if (!silent)
            {
                Debug.Log("User SignedIn: " + isSignedIn);
            }
        }
        catch (GalaxyInstance.Error e)
        {
            if (!silent)
            {
                Debug.LogWarning("Could not check user signed in status for reason " + e);
            }
        }

        return isSignedIn;
    }

    /// <summary>
    /// Tries up to 50 times, 0.1 seconds apart, so about five seconds pass before it logs failure;
    /// sign-in is queried only while GalaxyFullyInitialized is true.
    /// </summary>
    IEnumerator TestGalaxySignedIn()
    {
        Debug.Log("Initializing Galaxy SDK...");
        bool isSignedIn = false;

        for (int i = 1; i <= 50; ++i)
        {
            if (Instance.GalaxyFullyInitialized)
            {
                Debug.Log("Galaxy Initialized");
                Debug.Log("Signing in...");

                if (Instance.IsSignedIn())
                {
                    Debug.Log("Signed In");
                    isSignedIn = true;
                }
            }

            if (isSignedIn)
            {
                break;
            }

            yield return new WaitForSeconds(0.1f);
        }

        if (!isSignedIn)
        {
            Debug.Log("Failed to initiate Galaxy");
        }
    }

    /// <summary>
    /// Logs Galaxy authentication success, failure with its reason, and loss; it takes no other
    /// action.
    /// </summary>
    public class AuthenticationListener : GlobalAuthListener
    {
        public override void OnAuthSuccess()
        {
            Debug.Log("Successfully signed in");
        }

        public override void OnAuthFailure(IAuthListener.FailureReason failureReason)
        {
            Debug.LogWarning("Failed to sign in for reason " + failureReason);
        }

        public override void OnAuthLost()
        {
            Debug.LogWarning("Authorization lost");
        }
    }
}
