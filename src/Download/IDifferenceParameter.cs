namespace RENNELIX.Download
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Difference of a parameter.
	/// </summary>
	public interface IDifferenceParameter : IDifferenceItemBase
	{
		/// <summary>
		/// Gets the name of the parameter.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets the index of the parameter.
		/// </summary>
		uint Index { get; }

		/// <summary>
		/// Gets if the index is relative.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool IsIndexRelative();

		/// <summary>
		/// Gets the sub-index of the parameter.
		/// </summary>
		uint SubIndex { get; }

		/// <summary>
		/// Gets if the parameter is structured.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool IsStructuredParameter();
	}
}
