/// <summary>
/// Ticked after the frame's other updates.
/// </summary>
public interface ILateTickable
{
	void LateTick(float deltaTime);
}
