using System.Collections.Generic;

namespace RENNELIX.LibraryManager.Interop.Standard
{
	/// <summary>
	/// User-supplied presenter that shows the dialogs of a running DD method.
	/// </summary>
	public interface IDDSMethodPresenter
	{
		/// <summary>
		/// Displays a prompt with dynamic values.
		/// </summary>
		void DisplayDynamics(string prompt, IEnumerator<TDDSItemStructure> enumItems);

		/// <summary>
		/// Displays a message.
		/// </summary>
		void DisplayMessage(string message);

		/// <summary>
		/// Lets the user edit a device value.
		/// </summary>
		void EditDeviceValue(string message, TDDSItemStructure item, TPCEntry cacheEntry, TPCValue value);

		/// <summary>
		/// Lets the user edit a local value.
		/// </summary>
		void EditLocalValue(string message, TPCValue value);

		/// <summary>
		/// Asks the user for an acknowledgement.
		/// </summary>
		void GetAcknowledgement(string message);

		/// <summary>
		/// Displays a menu and returns the selected option.
		/// </summary>
		int MenuDisplay(TDDSAddress menuItem, IEnumerator<string> enumOptions);

		/// <summary>
		/// Lets the user select from a menu and returns the selected option.
		/// </summary>
		int SelectFromMenu(string message, IEnumerator<string> enumOptions);
	}
}
