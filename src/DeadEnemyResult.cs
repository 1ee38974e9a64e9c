/// <summary>
/// What a dying enemy sends with DeadResult.
/// </summary>
public class DeadEnemyResult
{
	/// <summary>True for a head shot.</summary>
	public bool shootstate;
}
