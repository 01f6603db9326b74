/*
 * Creates one component per request kind on an object that outlives the login scene. It keeps each
 * component in a dictionary keyed by ActionCode, and routes both outgoing data and incoming
 * answers through the matching component. Each Send method looks its component up by code and lets
 * it send, so OnInit must run before any request goes out. The middle block forwards work
 * triggered by answers to UserManager, SMSLoginManager and DialogueManager.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

/// <summary>
/// Holds the request components, routes the server's answers to them by action code and hands
/// the work they trigger on to the managers that own it.
/// </summary>
public class RequestManager : LoginBaseManager
{
    private static RequestManager _instance;
    public static RequestManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// One component per action; if two register the same code, the later one replaces the earlier.
    /// </summary>
    private Dictionary<ActionCode, BaseRequest> requestDict = new Dictionary<ActionCode, BaseRequest>();

    public RequestManager(LoginSceneFacade loginSceneFacade) : base(loginSceneFacade)
    {
        _instance = this;
    }

    /// <summary>
    /// The requests live on one object that is kept into the main scene; each registers in its
    /// Awake.
    /// </summary>
    public override void OnInit()
    {
        GameObject requestGO = new GameObject("Requests");
        // Keeping the object keeps the components that the dictionary points to, so answers that
        // arrive in the main scene still find them.
        Object.DontDestroyOnLoad(requestGO);
        // Adding each component is what fills requestDict.
        requestGO.AddComponent<LoginRequest>();
        requestGO.AddComponent<RegisterRequest>();
        requestGO.AddComponent<InitDialogueRequest>();
        requestGO.AddComponent<UpdateDialogueOnlineRequest>();
        requestGO.AddComponent<AddDialogueRequest>();
        requestGO.AddComponent<EditDialogueRequest>();
        requestGO.AddComponent<RemoveDialogueRequest>();
        requestGO.AddComponent<ExchangeDialogueRequest>();
        requestGO.AddComponent<SetMusicVolumeRequest>();
        requestGO.AddComponent<SetSoundVolumeRequest>();
        requestGO.AddComponent<SetDialogueInOrderRequest>();
        requestGO.AddComponent<SetFloatIsControllingRequest>();
        requestGO.AddComponent<SetMusicIsPlayingRequest>();
        requestGO.AddComponent<ResetSettingRequest>();
        requestGO.AddComponent<SaveUserSettingRequest>();
        requestGO.AddComponent<InsertUserDialogueRequest>();
        requestGO.AddComponent<GetDialogueCountRequest>();
        requestGO.AddComponent<DeleteUserDialogueRequest>();
    }

    public void AddRequest(ActionCode actionCode, BaseRequest request)
    {
        // Indexer assignment, not Add, so registering a code again replaces the old component
        // instead of throwing.
        requestDict[actionCode] = request;
    }

    /// <summary>
    /// Runs on the socket's thread.
    /// </summary>
    public void HandleResponse(ActionCode actionCode, string data)
    {
        BaseRequest request = requestDict.TryGet(actionCode);
        // An answer whose code has no registered component is logged and dropped.
        if (request == null)
        {
            Debug.LogWarning("无法找到对应的请求: " + actionCode);
            return;
        }
        // Because this runs on the socket's thread, work that touches Unity objects is handed on
        // to a main-thread Update, as UserManager and SMSLoginManager do with their flags.
        request.OnResponse(data);
    }

    public void SendRequest(RequestCode requestCode, ActionCode actionCode, string data)
    {
        // Every request leaves through ClientManager's single connection; this only passes the
        // three values on.
        ClientManager.Instance.SendRequest(requestCode, actionCode, data);
    }

    private void Send(ActionCode actionCode, string data)
    {
        // The component registered for the code does the sending.
        requestDict.TryGet(actionCode).SendRequest(data);
    }

    /*-----------交给其它 Manager 的工作---------*/
    public void SetUser(User user)
    {
        UserManager.Instance.SetUser(user);
    }

    public void StartLoginAsync()
    {
        // Only sets a flag; the login itself runs on SMSLoginManager's next Update, on the main
        // thread.
        SMSLoginManager.Instance.StartLoginAsync();
    }

    public void WriteUserDataAsync(string userId)
    {
        // Also deferred: UserManager writes the file on its next Update.
        UserManager.Instance.WriteUserDataAsync(userId);
    }

    public void ResponseInitDialogue(string dialogueStr)
    {
        // DialogueManager.Instance is set only by its constructor, so this answer must arrive
        // after that manager exists.
        DialogueManager.Instance.ResponseInitDialogue(dialogueStr);
    }

    /*-----------发送请求---------*/
    public void SendLoginRequest(string data)
    {
        Send(ActionCode.Login, data);
    }

    public void SendRegisterRequest(string data)
    {
        Send(ActionCode.Register, data);
    }

    public void SendInitDialogueRequest(string data)
    {
        Send(ActionCode.InitDialogue, data);
    }

    public void SendUpdateDialogueOnlineRequest(string data)
    {
        // The data is the user id, an ampersand, then the notes in the server's form, as
        // DialogueManager.OnInit builds it.
        Send(ActionCode.UpdateDialogueOnline, data);
    }

    public void SendAddDialogueRequest(string data)
    {
        Send(ActionCode.AddDialogue, data);
    }

    public void SendEditDialogueRequest(string data)
    {
        Send(ActionCode.EditDialogue, data);
    }

    public void SendRemoveDialogueRequest(string data)
    {
        Send(ActionCode.RemoveDialogue, data);
    }

    public void SendExchangeDialogueRequest(string data)
    {
        Send(ActionCode.ExchangeDialogue, data);
    }

    public void SendSetMusicVolumeRequest(string data)
    {
        Send(ActionCode.SetMusicVolume, data);
    }

    public void SendSetSoundVolumeRequest(string data)
    {
        Send(ActionCode.SetSoundVolume, data);
    }

    public void SendSetDialogueInOrderRequest(string data)
    {
        Send(ActionCode.SetDialogueInOrder, data);
    }

    public void SendSetFloatIsControllingRequest(string data)
    {
        Send(ActionCode.SetFloatIsControlling, data);
    }

    public void SendSetMusicIsPlayingRequest(string data)
    {
        Send(ActionCode.SetMusicIsPlaying, data);
    }

    public void SendResetSettingRequest(string data)
    {
        Send(ActionCode.ResetSetting, data);
    }

    public void SendSaveUserSettingRequest(string data)
    {
        // The data is id&musicVolume&soundVolume&inOrder&floatIsControlling, built by
        // DataManager.SaveData.
        Send(ActionCode.SaveUserSetting, data);
    }

    public void SendInsertUserDialogueRequest(string data)
    {
        Send(ActionCode.InsertUserDialogue, data);
    }

    public void SendGetUserDialogueCountRequest(string data)
    {
        Send(ActionCode.GetUserDialogueCount, data);
    }

    public void SendDeleteUserDialogueRequest(string data)
    {
        // The data is id&localCount&serverCount. For example, with 3 local notes and a server
        // count of 5, the notes with ids 3 and 4 go.
        Send(ActionCode.DeleteUserDialogue, data);
    }
}
