/*
 * Holds the tag name, item name, index and subindex that TUploadNotifier attaches to an upload
 * error; all four are fixed at construction.
 */
using System;
using RENNELIX.Common;

namespace RENNELIX.Upload {
	public class TUploadBlockInformation {
		private UInt32 _index;

		private string _itemName;

		private UInt32 _subIndex;

		private string _tagName;

		/// <summary>
		/// The arguments start with tagName, which differs from the field order, and the values are
		/// stored unchanged.
		/// </summary>
		public TUploadBlockInformation(string tagName, string itemName, UInt32 index, UInt32 subIndex) {
			_index = index;
			_itemName = itemName;
			_subIndex = subIndex;
			_tagName = tagName;
		}

		public UInt32 Index {
			get {
				return _index;
			}
		}

		public string ItemName {
			get {
				return _itemName;
			}
		}

		public UInt32 SubIndex {
			get {
				return _subIndex;
			}
		}

		public string TagName {
			get {
				return _tagName;
			}
		}

	} // TUploadBlockInformation
} // RENNELIX.Upload
