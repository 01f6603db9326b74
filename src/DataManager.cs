/// <summary>
/// Saves the notes and the settings, locally and on the server, when the app quits.
/// </summary>
public class DataManager : MainBaseManager
{
    private static DataManager _instance;
    public static DataManager Instance
    {
        get { return _instance; }
    }

    public DataManager(MainSceneFacade rememberQFacade) : base(rememberQFacade)
    {
        _instance = this;
    }

    /// <summary>
    /// The count's answer decides whether the server must delete saved notes the local list no
    /// longer has (GetDialogueCountRequest).
    /// </summary>
    public void SaveData()
    {
        string userId = UserManager.Instance.GetUser().UserId;
        string dialogueStr = DialogueManager.Instance.SaveDialogueData();
        RequestManager.Instance.SendSaveUserSettingRequest(string.Format("{0}&{1}&{2}&{3}&{4}", userId,
            MainAudioManager.Instance.GetMusicVolume(), MainAudioManager.Instance.GetSoundVolume(),
            MainPanelManager.Instance.GetDialogueInOrder(), UIEffectManager.Instance.GetFloatIsControlling()));
        RequestManager.Instance.SendInsertUserDialogueRequest(string.Format("{0}&{1}", userId, dialogueStr));
        RequestManager.Instance.SendGetUserDialogueCountRequest(userId);
    }

    /// <summary>
    /// Deletes the server's saved notes with ids from the local count up to dialogueCount - 1.
    /// </summary>
    public void DeleteData(int dialogueCount)
    {
        string userId = UserManager.Instance.GetUser().UserId;
        int localCount = DialogueManager.Instance.GetDialogueList().Count;
        RequestManager.Instance.SendDeleteUserDialogueRequest(string.Format("{0}&{1}&{2}", userId, localCount, dialogueCount));
        ClientManager.Instance.CloseSocketAsync();
    }
}
