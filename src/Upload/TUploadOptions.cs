/*
 * An upload content choice plus a filter list. AddFilter adds a filter only when its validation
 * returns Valid.
 */
using System.Collections.Generic;

namespace RENNELIX.Upload {
	public class TUploadOptions {
		private UploadContent _content;

		private List<TUploadFilter> _filterList;

		public TUploadOptions(UploadContent content) {
			_content = content;
			_filterList = new List<TUploadFilter>();
		}

		/// <summary>
		/// A null filter throws InvalidPointer, and any result from ValidateFilter other than Valid
		/// throws InvalidArgument. In both cases the list is left unchanged.
		/// </summary>
		public void AddFilter(TUploadFilter filter) {
			if (filter == null) {
				throw new TAPIException(TAPIError.InvalidPointer);
			} else {
				UploadFilterValidationResult resultCode = filter.ValidateFilter();
				if (resultCode != UploadFilterValidationResult.Valid) {
					throw new TAPIException(TAPIError.InvalidArgument);
				} else {
					_filterList.Add(filter);
				}

			}

		}

		public UploadContent Content {
			get {
				return _content;
			}
		}

		/// <summary>
		/// Returns the list itself, not a copy.
		/// </summary>
		public List<TUploadFilter> Filters {
			get {
				return _filterList;
			}
		}
	}
}
