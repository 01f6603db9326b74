/// <summary>
/// Logs in with the local user file, or registers a new user first. The SMS check of the real
/// sign-in service is not rebuilt.
/// </summary>
public class SMSLoginManager : LoginBaseManager
{
    private static SMSLoginManager _instance;
    public static SMSLoginManager Instance
    {
        get { return _instance; }
    }

    private bool loginAsync;

    public SMSLoginManager(LoginSceneFacade loginSceneFacade) : base(loginSceneFacade)
    {
        _instance = this;
    }

    /// <summary>
    /// Registration answers on the socket's thread, so the login with the new id runs here.
    /// </summary>
    public override void Update()
    {
        if (loginAsync)
        {
            loginAsync = false;
            Login();
        }
    }

    public void ShowRegisterPage()
    {
        if (UserManager.Instance.HasUserData())
        {
            Login();
        }
        else
        {
            RequestManager.Instance.SendRegisterRequest("");
        }
    }

    public void StartLoginAsync()
    {
        loginAsync = true;
    }

    private void Login()
    {
        RequestManager.Instance.SendLoginRequest(UserManager.Instance.ReadUserData());
    }
}
