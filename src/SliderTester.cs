/*
 * Holds two slider handlers. Pressing either slider starts the Live2D look-at, and releasing it
 * sends the current music or sound volume as a request through MainPanelManager; the sound slider
 * also plays a tap sound on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MusicSliderTouchTester : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Live2DManager.Instance.StartLookAt();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Sending on release means one request per drag instead of one per value change.
        float musicVolume = MainPanelManager.Instance.GetMusicVolume();
        MainPanelManager.Instance.SendSetMusicVolumeRequest(musicVolume);
    }
}

public class SoundSliderTouchTester : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Live2DManager.Instance.StartLookAt();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        MainPanelManager.Instance.PlayTapSound();

        float soundVolume = MainPanelManager.Instance.GetSoundVolume();
        MainPanelManager.Instance.SendSetSoundVolumeRequest(soundVolume);
    }
}
