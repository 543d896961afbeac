/*
 * Delegate types and fields for the six native upload callbacks. TUploadNotifier writes their
 * function pointers into its native object in the field order used here, so the two orders must
 * stay matched.
 */
using System;

namespace RENNELIX.Upload {
	class TUploadDelegates {
		public delegate void TOnUploadStartDelegate();

		public delegate void TOnUploadCompleteDelegate(UInt32 ulErrorCount);

		public delegate void TOnTopologyUploadFinishedDelegate();

		public delegate void TOnBlockInfosUploadFinishedDelegate();

		public delegate void TOnItemsUploadProgressDelegate(float fProgress);

		/// <summary>
		/// Receives the error as a raw IBLBase pointer, which the handler reads as
		/// IBLUploadErrorInfo.
		/// </summary>
		public unsafe delegate void TOnUploadErrorDelegate(IBLBase* pUploadErrorInfo);

		public TOnUploadStartDelegate OnUploadStart;

		public TOnUploadCompleteDelegate OnUploadComplete;

		public TOnTopologyUploadFinishedDelegate OnTopologyUploadFinished;

		public TOnBlockInfosUploadFinishedDelegate OnBlockInfosUploadFinished;

		public TOnItemsUploadProgressDelegate OnItemsUploadProgress;

		public TOnUploadErrorDelegate OnUploadError;

	} // TUploadDelegates
} // RENNELIX.Upload
