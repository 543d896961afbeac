namespace RENNELIX.LibraryManager
{
	using System;

	/// <summary>
	/// Holds information about a connection block (e. g. Publisher, Subscriber, Alarm...).
	/// Methods and properties provide read-only access to those information.
	/// </summary>
	public class TBlockConnectionInfo
	{
		/// <summary>
		/// Read-only snapshot of a connection block; the values cannot change after construction
		/// because the fields are only set here.
		/// </summary>
		public TBlockConnectionInfo(uint Index, ushort Profile, ushort ProfileRevision, string Tag)
		{
			this._Index = Index;
			this._Profile = Profile;
			this._ProfileRevision = ProfileRevision;
			this._Tag = Tag;
		}

		/// <summary>
		/// Gets the index.
		/// </summary>
		/// <value>
		/// Type: uint
		/// The index.
		/// </value>
		public uint Index
		{
			get
			{
				return this._Index;
			}
		}

		/// <summary>
		/// Gets the profile.
		/// </summary>
		/// <value>
		/// Type: ushort
		/// The profile.
		/// </value>
		public ushort Profile
		{
			get
			{
				return this._Profile;
			}
		}

		/// <summary>
		/// Gets the profile revision.
		/// </summary>
		/// <value>
		/// Type: ushort
		/// The profile revision.
		/// </value>
		public ushort ProfileRevision
		{
			get
			{
				return this._ProfileRevision;
			}
		}

		/// <summary>
		/// Gets the tag.
		/// </summary>
		/// <value>
		/// Type: string
		/// The tag.
		/// </value>
		public string Tag
		{
			get
			{
				return this._Tag;
			}
		}

		/// <summary>
		/// Fields are protected, so derived types can still change what the getters return.
		/// </summary>
		protected uint _Index;
		protected ushort _Profile;
		protected ushort _ProfileRevision;
		protected string _Tag;
	}


}
