/*
 * A filter type with its text, plus a check of that text. Only IP address filters can pass, and
 * their text must be a dotted IPv4 address that is not all zeros, not multicast and not broadcast.
 */
namespace RENNELIX.Upload {
	public class TUploadFilter {
		private UploadFilterType _filterType;

		private string _filterDescription;

		public TUploadFilter(UploadFilterType filterType, string description) {
			_filterType = filterType;
			_filterDescription = description;
		}

		public UploadFilterValidationResult ValidateFilter() {
			UploadFilterValidationResult funcResult_ = default(UploadFilterValidationResult);
			// NodeAddress, LinkId and any other type all yield FilterTypeNotSupported, so only
			// IPAddress filters can be Valid.
			switch ((_filterType)) {
				case UploadFilterType.IPAddress: {
					funcResult_ = ValidateIPFilter();
					break;
				}
				case UploadFilterType.NodeAddress: {
					funcResult_ = UploadFilterValidationResult.FilterTypeNotSupported;
					break;
				}
				case UploadFilterType.LinkId: {
					funcResult_ = UploadFilterValidationResult.FilterTypeNotSupported;
					break;
				}
				default:
				funcResult_ = UploadFilterValidationResult.FilterTypeNotSupported;
				break;
			}
			return funcResult_;
		}

		public UploadFilterType FilterType {
			get {
				return _filterType;
			}
		}

		public string FilterDescription {
			get {
				return _filterDescription;
			}
		}

		private UploadFilterValidationResult ValidateIPFilter() {
			UploadFilterValidationResult funcResult_ = default(UploadFilterValidationResult);
			byte[] abParts = null;
			int iPos = 0;
			int iDots = 0;
			System.Net.IPAddress hostadd = null;
			System.Net.IPAddress nulHostAdd = null;
			try {
				// A null description makes this Contains call throw, and the general catch below
				// turns that into InvalidIPAddress.
				if (_filterDescription.Contains("*")) {
					funcResult_ = UploadFilterValidationResult.InvalidIPAddress;
					return funcResult_;
				} else if (string.IsNullOrEmpty(_filterDescription)) {
					funcResult_ = UploadFilterValidationResult.InvalidIPAddress;
					return funcResult_;
				} else {
					iPos = 0;
					iDots = 0;
					while (iPos != -1) {
						iPos = _filterDescription.IndexOf('.', iPos);
						if (iPos != -1) {
							iPos = iPos + 1;
							iDots = iDots + 1;
						}

					}

					if (iDots != 3) {
						funcResult_ = UploadFilterValidationResult.InvalidIPAddress;
						return funcResult_;
					} else {
						nulHostAdd = System.Net.IPAddress.Parse("0.0.0.0");
						// Parse throws FormatException on text such as "1.2.3.x", and the catch
						// below turns that into InvalidIPAddress.
						hostadd = System.Net.IPAddress.Parse(_filterDescription);
					}

					if (hostadd.Equals(nulHostAdd)) {
						funcResult_ = UploadFilterValidationResult.InvalidIPNull;
						return funcResult_;
					} else {
						abParts = hostadd.GetAddressBytes();
						// A first byte from 224 to 239 is multicast: 224 & 0xF0 is 0xE0, while 192
						// & 0xF0 is 0xC0.
						if ((abParts[0] & 0XF0) == 0XE0) {
							funcResult_ = UploadFilterValidationResult.InvalidIPMulticast;
							return funcResult_;
						} else if ((abParts[0] & 0XFF) == 0XFF || (abParts[3] & 0XFF) == 0XFF) {
							funcResult_ = UploadFilterValidationResult.InvalidIPBroadcast;
							return funcResult_;
						}

					}

				}

			} catch (System.ArgumentNullException e) {
				funcResult_ = UploadFilterValidationResult.InvalidIPAddress;
				return funcResult_;
			} catch (System.FormatException e) {
				funcResult_ = UploadFilterValidationResult.InvalidIPAddress;
				return funcResult_;
			} catch (System.Exception e) {
				funcResult_ = UploadFilterValidationResult.InvalidIPAddress;
				return funcResult_;
			}
			funcResult_ = UploadFilterValidationResult.Valid;
			return funcResult_;
		}
	}
}
