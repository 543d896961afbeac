namespace RENNELIX.LibraryManager.Interop.Standard
{
	/// <summary>
	/// User-supplied receiver of the start, error and completion of a DD method execution.
	/// </summary>
	public interface IDDSMethodExecutionNotify
	{
		/// <summary>
		/// Called when the method has completed.
		/// </summary>
		void OnMethodComplete(TDDSAddress methodItem);

		/// <summary>
		/// Called when the method reports an error.
		/// </summary>
		void OnMethodError(string errorString);

		/// <summary>
		/// Called when the method starts.
		/// </summary>
		void OnMethodStart(TDDSAddress methodItem);
	}
}
