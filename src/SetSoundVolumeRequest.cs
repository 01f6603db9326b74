/*
 * Binds the Setting request code and SetSoundVolume action, then registers through the base class.
 */
using Common;
using UnityEngine;

public class SetSoundVolumeRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Setting;
        actionCode = ActionCode.SetSoundVolume;
        base.Awake();
    }
}
