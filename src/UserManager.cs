using System.IO;
using UnityEngine;

/// <summary>
/// The logged-in user, and the local user file UserData.xml that keeps the id between launches.
/// </summary>
public class UserManager : LoginBaseManager
{
    private static UserManager _instance;
    public static UserManager Instance
    {
        get { return _instance; }
    }

    private User user;
    private UserData userData = new UserData();
    private string userDataPath;
    // A new user's id, written on the next Update because it arrives on the socket's thread.
    private string userIdToWrite;

    public UserManager(LoginSceneFacade loginSceneFacade) : base(loginSceneFacade)
    {
        _instance = this;
    }

    public override void OnInit()
    {
        userDataPath = Application.persistentDataPath + "/UserData.xml";
    }

    public override void Update()
    {
        if (userIdToWrite != null)
        {
            userData.WriteUserData(userDataPath, userIdToWrite);
            userIdToWrite = null;
        }
    }

    public User GetUser()
    {
        return user;
    }

    public void SetUser(User user)
    {
        this.user = user;
    }

    public bool HasUserData()
    {
        return File.Exists(userDataPath);
    }

    public string ReadUserData()
    {
        return userData.ReadUserData(userDataPath);
    }

    public void WriteUserDataAsync(string userId)
    {
        userIdToWrite = userId;
    }
}
