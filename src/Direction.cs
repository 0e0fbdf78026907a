/// <summary>
/// Three directions with Null between them: Left 0, Null 1, Right 2.
/// </summary>
public enum Direction
{
	Left = 0,
	Null = 1,
	Right = 2
}
