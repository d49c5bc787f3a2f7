/// <summary>
/// The running game: the vehicle the player drives now.
/// </summary>
public class GameSessionModel
{
	public VehicleModel ActiveVehicle { get; set; }
}

public class VehicleModel
{
	public RunnerModel Runner { get; set; }
}

/// <summary>
/// Where the vehicle's runner stands: its position along the track and its distance.
/// </summary>
public class RunnerModel
{
	public float Position { get; set; }

	public float Distance { get; set; }
}
