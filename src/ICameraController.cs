/// <summary>
/// Moves the game's camera.
/// </summary>
public interface ICameraController
{
}
