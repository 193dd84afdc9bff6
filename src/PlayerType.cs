/// <summary>
/// Human is the user; FakeHuman is an AI that takes the ball on interceptions as the user does.
/// </summary>
public enum PlayerType
{
	Human,
	IA,
	FakeHuman,
}
