namespace RENNELIX.Download
{
	using System.Collections.Generic;

	/// <summary>
	/// Common interface of all difference items.
	/// </summary>
	public interface IDifferenceItemBase
	{
		/// <summary>
		/// Gets the DifferenceItemType.
		/// </summary>
		DifferenceItemType ItemType { get; }

		/// <summary>
		/// Gets the ChangeKind of the item.
		/// </summary>
		ChangeKind Kind { get; }

		/// <summary>
		/// Gets this item's parent item.
		/// </summary>
		IDifferenceItemBase Parent { get; }

		/// <summary>
		/// Gets the list of childs of this item.
		/// </summary>
		List<IDifferenceItemBase> Children { get; }
	}
}
