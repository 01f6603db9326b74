using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Owns the notes (DialogueData) and the local file DialogueData.xml, and which note is being
/// edited.
/// </summary>
public class DialogueManager : MainBaseManager
{
    private static DialogueManager _instance;
    public static DialogueManager Instance
    {
        get { return _instance; }
    }

    private DialogueData dialogueData = new DialogueData();
    private string dialogueDataPath;
    private int editingIndex;

    public DialogueManager(MainSceneFacade rememberQFacade) : base(rememberQFacade)
    {
        _instance = this;
    }

    /// <summary>
    /// The local file wins: its notes are pushed to the server. Without it, the file is created and
    /// the server's saved notes fill the list.
    /// </summary>
    public override void OnInit()
    {
        dialogueDataPath = Application.persistentDataPath + "/DialogueData.xml";
        string userId = UserManager.Instance.GetUser().UserId;
        if (File.Exists(dialogueDataPath))
        {
            string dialogueFileContent = dialogueData.ReadLocalDialogueData(dialogueDataPath);
            RequestManager.Instance.SendUpdateDialogueOnlineRequest(userId + "&" + dialogueData.ParseDialogueData(dialogueFileContent));
        }
        else
        {
            dialogueData.InitDialogueData(dialogueDataPath);
            RequestManager.Instance.SendInitDialogueRequest(userId);
        }
    }

    public void ResponseInitDialogue(string dialogueStr)
    {
        dialogueData.ResponseInitDialogue(dialogueStr);
    }

    /// <summary>
    /// Writes the notes to DialogueData.xml and returns them in the server's form.
    /// </summary>
    public string SaveDialogueData()
    {
        dialogueData.OverwriteDialogueData(dialogueDataPath);
        return dialogueData.ParseDialogueData(File.ReadAllText(dialogueDataPath));
    }

    public List<Dialogue> GetDialogueList()
    {
        return dialogueData.dialogueList;
    }

    /// <summary>
    /// One array of sentences a note; a line break starts a new sentence.
    /// </summary>
    public string[][] GetDialogueArr()
    {
        string[][] dialogueArr = new string[dialogueData.dialogueList.Count][];
        for (int i = 0; i < dialogueArr.Length; i++)
        {
            dialogueArr[i] = dialogueData.dialogueList[i].DialogueContent.Split('\n');
        }
        return dialogueArr;
    }

    public int GetEditingIndex()
    {
        return editingIndex;
    }

    public void SetEditingIndex(int index)
    {
        editingIndex = index;
    }

    public void ExchangeDialogue(int srcIndex, int destIndex)
    {
        dialogueData.ExchangeDialogue(srcIndex, destIndex);
    }

    public void RemoveDialogue(int did)
    {
        dialogueData.RemoveDialogue(did);
    }

    public void AddDialogue(string dcontent)
    {
        dialogueData.AddDialogue(dcontent);
    }

    public void EditDialogue(string dcontent)
    {
        dialogueData.EditDialogue(editingIndex, dcontent);
    }
}
