/*
 * Turns touches on a petal into music controls. Update records where each single-finger touch
 * began. If that start lies inside the petal's Border, look-at stops, a tap sound plays, and
 * CheckDown runs once per touch after a 0.225 s wait. If the touch has lifted by then, playback
 * pauses or resumes; if it is still over the petal, the next track plays and the playing state is
 * sent; if it has moved off, look-at restarts. petalLockAnim stays false from such a touch until
 * 0.5 s after release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetalTouchTester : MonoBehaviour
{

    private bool recordPosTouched;
    private Vector2 enterPos;
    private Rect itemRect;
    private Border border;

    private bool testPressTouched;
    private bool currentCheck;

    private bool hangOn;


    private bool petalLockAnimTouched;
    private bool petalLockAnim;

    // Start is called before the first frame update
    void Start()
    {
        itemRect = GetComponent<RectTransform>().rect;


        // The stored controlling flag decides whether the petal starts enabled; only the value 1
        // enables it.
        if (UIEffectManager.Instance.GetFloatIsControlling() == 1)
        {
            UIEffectManager.Instance.EnablePetal();
        }
        else
        {
            UIEffectManager.Instance.DisablePetal();
        }

        petalLockAnim = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.touchCount == 1)
        {

            if(!recordPosTouched)
            {
                recordPosTouched = true;
                // The start position is kept for the whole touch, so a finger that slides onto the
                // petal does not trigger it.
                enterPos = Input.GetTouch(0).position;
            }


            border = new Border(transform.position.y + itemRect.height / 2, transform.position.y - itemRect.height / 2, transform.position.x - itemRect.width / 2, transform.position.x + itemRect.width / 2);

            if (border.ContainPoint(enterPos))
            {
                petalLockAnim = false;
                petalLockAnimTouched = true;

                if (!testPressTouched)
                {
                    UIEffectManager.Instance.StopLookAt();

                    UIEffectManager.Instance.PlayTapSound();

                    testPressTouched = true;
                    if (!currentCheck)
                    {                      
                        StartCoroutine(CheckDown());
                    }

                }
            }

            // Tracks whether the finger is over the petal now, separately from where the touch
            // started.
            if (border.ContainPoint(Input.GetTouch(0).position))
            {
                hangOn = true;
            }
            else
            {
                hangOn = false;
            }
        }
        else
        {
            recordPosTouched = false;

            testPressTouched = false;

            // Only touches that began on the petal hold the lock, and it is released 0.5 s after
            // they end.
            if (petalLockAnimTouched)
            {
                petalLockAnimTouched = false;
                StartCoroutine(TruePetalLockAnimIE());
            }            
        }
    }


    IEnumerator CheckDown()
    {

        currentCheck = true;

        yield return new WaitForSeconds(0.225f);

        if (Input.touchCount == 0)
        {
            UIEffectManager.Instance.PauseResumeMusic();
        }
        else if (hangOn)
        {
            UIEffectManager.Instance.PlayNextMusic();
            
            MainAudioManager.Instance.SetMusicIsPlaying(1);
            UIEffectManager.Instance.SendSetMusicIsPlayingRequest(1);
        }
        else
        {
            UIEffectManager.Instance.StartLookAt();
        }

        currentCheck = false;
    }

    IEnumerator TruePetalLockAnimIE()
    {
        yield return new WaitForSeconds(0.5f);
        petalLockAnim = true;
    }

    public bool GetPetalLockAnim()
    {
        return petalLockAnim;
    }
}
