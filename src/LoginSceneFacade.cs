using UnityEngine;

/// <summary>
/// Entry point of the login scene. It is kept into the main scene, where MainSceneFacade takes over
/// updating ClientManager.
/// </summary>
public class LoginSceneFacade : MonoBehaviour
{
    private static LoginSceneFacade _instance;
    public static LoginSceneFacade Instance
    {
        get
        {
            if (_instance == null)
            {
                // Found by object name; the scene must contain an object called "LoginSceneFacade"
                // with this component.
                _instance = GameObject.Find("LoginSceneFacade").GetComponent<LoginSceneFacade>();
            }
            return _instance;
        }
    }

    // Set once the main scene has (almost) loaded; from then on this facade updates nothing.
    public bool entered;

    RequestManager requestManager;
    UserManager userManager;
    LoginPanelManager loginPanelManager;
    LoginAudioManager audioManager;
    SMSLoginManager smsLoginManager;
    ClientManager clientManager;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        //初始化各个 Manager
        InitManager();
    }

    void Update()
    {
        if (!entered)
        {
            UpdateManager();
        }
    }

    private void InitManager()
    {
        requestManager = new RequestManager(this);
        userManager = new UserManager(this);
        loginPanelManager = new LoginPanelManager(this);
        audioManager = new LoginAudioManager(this);
        smsLoginManager = new SMSLoginManager(this);
        clientManager = new ClientManager(this);

        // The request components register with RequestManager in their Awake, so it must exist
        // first; the login panel must exist before ClientManager reports the connection.
        requestManager.OnInit();
        userManager.OnInit();
        loginPanelManager.OnInit();
        audioManager.OnInit();
        smsLoginManager.OnInit();
        clientManager.OnInit();
    }

    private void UpdateManager()
    {
        // UserManager writes a new user file before SMSLoginManager logs in with it.
        requestManager.Update();
        userManager.Update();
        loginPanelManager.Update();
        audioManager.Update();
        smsLoginManager.Update();
        clientManager.Update();
    }
}
