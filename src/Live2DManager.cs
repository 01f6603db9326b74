/*
 * Looks up the object named "LookTarget", which the Main scene builds, and turns it on or off for
 * callers; the two flags are only stored through their setters.
 */
using UnityEngine;

/// <summary>
/// The model: its gaze follows the finger while the look target is on.
/// </summary>
public class Live2DManager : MainBaseManager
{
    private static Live2DManager _instance;
    public static Live2DManager Instance
    {
        get { return _instance; }
    }

    private CubismLookTarget lookTarget;
    private bool pushedDialoguePanel;
    private bool playedAnim;

    public Live2DManager(MainSceneFacade rememberQFacade) : base(rememberQFacade)
    {
        _instance = this;
    }

    public override void OnInit()
    {
        // GameObject.Find matches by name, so this must run after the Main scene has built
        // LookTarget, and before StartLookAt or StopLookAt, which use the field set here.
        lookTarget = GameObject.Find("LookTarget").GetComponent<CubismLookTarget>();
    }

    public void StartLookAt()
    {
        lookTarget.SetActive(true);
    }

    public void StopLookAt()
    {
        lookTarget.SetActive(false);
    }

    public void FalsePushedDialoguePanel()
    {
        pushedDialoguePanel = false;
    }

    public void SetPlayedAnim(bool playedAnim)
    {
        this.playedAnim = playedAnim;
    }
}
