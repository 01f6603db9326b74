// Stand-in for DG.Tweening.TweenCallback.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
