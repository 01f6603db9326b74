namespace Common
{
    /// <summary>
    /// What a request asks for; answers come back under the same code. The client and the server
    /// share this order.
    /// </summary>
    public enum ActionCode
    {
        Login,
        Register,
        InitDialogue,
        UpdateDialogueOnline,
        AddDialogue,
        EditDialogue,
        RemoveDialogue,
        ExchangeDialogue,
        SetMusicVolume,
        SetSoundVolume,
        SetDialogueInOrder,
        SetFloatIsControlling,
        SetMusicIsPlaying,
        ResetSetting,
        SaveUserSetting,
        InsertUserDialogue,
        GetUserDialogueCount,
        DeleteUserDialogue,
    }
}
