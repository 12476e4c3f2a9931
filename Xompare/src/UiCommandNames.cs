namespace Xompare
{	
	/// <summary>
	/// Commands that aren't CLAP actions.
	/// </summary>
	public enum UiCommandNames
	{
		/// <summary>
		/// Starts a new side-by-side XML comparison.
		/// </summary>
		NewComparison,

		TabCommon,

		/// <summary>
		/// Hides every tab except the current one.
		/// </summary>
		TabCloseAllButThis,
	}
}
