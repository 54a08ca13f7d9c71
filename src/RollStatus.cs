namespace Assets.Scripts.EventHandler
{
	/// <summary>
	/// READY comes first, so a new game can roll.
	/// </summary>
	public enum RollStatus
	{
		eROLL_READY,
		eROLL_ROLLING,
		eROLL_ELIGIBLE,
		eROLL_COMPLELTE,
	}
}
