/*
 * Zooms the camera in on the active vehicle once, from the constructor: three tweens with the same
 * duration, delay and ease move, roll and shrink it, while LateTick does nothing.
 */
using DG.Tweening;

class ZoomCameraController : ICameraController, ILateTickable
{
    GameSessionModel GameSession;
    UnityEngine.Camera Camera;

    public ZoomCameraController(GameSessionModel gameSession, UnityEngine.Camera main, float duration, float delay)
    {
        GameSession = gameSession;
        Camera = main;

        Camera.transform.DOMove(new UnityEngine.Vector3(GameSession.ActiveVehicle.Runner.Position + 60, GameSession.ActiveVehicle.Runner.Distance + 50, -60), duration).SetEase(Ease.InOutQuad).SetDelay(delay);
        Camera.transform.DORotate(new UnityEngine.Vector3(0, 0, -25), duration).SetEase(Ease.InOutQuad).SetDelay(delay);
        // Orthographic size 10 ends at 7.5.
        Camera.DOOrthoSize(Camera.orthographicSize * 0.75f, duration).SetEase(Ease.InOutQuad).SetDelay(delay);
    }

    public void LateTick(float deltaTime)
    {
    }
}
