/*
 * Binds the Setting request code and SetMusicVolume action, then registers through the base class.
 */
using Common;
using UnityEngine;

public class SetMusicVolumeRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Setting;
        actionCode = ActionCode.SetMusicVolume;
        base.Awake();
    }
}
