/*
 * Binds the Setting request code and SetMusicIsPlaying action, then registers through the base
 * class.
 */
using Common;
using UnityEngine;

public class SetMusicIsPlayingRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Setting;
        actionCode = ActionCode.SetMusicIsPlaying;
        base.Awake();
    }
}
