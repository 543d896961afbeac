using System;
using RENNELIX.Common;

namespace RENNELIX.Upload {
	/// <summary>
	/// Identifies the block item that an upload error refers to: tag, item name, index and
	/// subindex.
	/// </summary>
	public class TUploadBlockInformation {
		private UInt32 _index;

		private string _itemName;

		private UInt32 _subIndex;

		private string _tagName;

		/// <summary>
		/// The order of the parameters (tag, item, index, subindex) differs from the order of the
		/// fields.
		/// </summary>
		public TUploadBlockInformation(string tagName, string itemName, UInt32 index, UInt32 subIndex) {
			_index = index;
			_itemName = itemName;
			_subIndex = subIndex;
			_tagName = tagName;
		}

		public UInt32 Index {
			get {
				UInt32 funcResult_ = default(UInt32);
				funcResult_ = _index;
				return funcResult_;
			}
		}

		public string ItemName {
			get {
				string funcResult_ = default(string);
				funcResult_ = _itemName;
				return funcResult_;
			}
		}

		public UInt32 SubIndex {
			get {
				UInt32 funcResult_ = default(UInt32);
				funcResult_ = _subIndex;
				return funcResult_;
			}
		}

		public string TagName {
			get {
				string funcResult_ = default(string);
				funcResult_ = _tagName;
				return funcResult_;
			}
		}

	} // TUploadBlockInformation
} // RENNELIX.Upload
