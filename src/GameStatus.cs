/// <summary>
/// The level's states. defaultStatus comes first: it is what an unset LevelControl holds.
/// </summary>
public enum GameStatus
{
	defaultStatus,
	Playing,
	Pause,
	Resume,
	Restart,
	Failed,
	Clear
}
