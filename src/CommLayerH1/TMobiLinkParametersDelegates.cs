/*
 * Holds the two delegates that InitDelegates in TMobiLinkParameterNotifier turns into native
 * function pointers, the get slot first and then the set slot. Their signatures must match what
 * the native side calls.
 */
using System;
using RENNELIX.Common;
using RENNELIX;

namespace RENNELIX.CommLayerH1 {
	class TMobiLinkParametersDelegates {
		public unsafe delegate void TOnGetMobiLinkParameterDelegate(System.Int32 channel, System.UInt32 serialNumber, System.UInt16 parameterId, System.UInt32 err, Byte* pData, System.UInt32 dataLength);

		public delegate void TOnSetMobiLinkParameterDelegate(System.Int32 channel, System.UInt32 serialNumber, System.UInt16 parameterId, System.UInt32 err);

		public TOnGetMobiLinkParameterDelegate OnGetMobiLinkParameterDelegate;

		public TOnSetMobiLinkParameterDelegate OnSetMobiLinkParameterDelegate;

	} // TMobiLinkParametersDelegates
} // RENNELIX.CommLayerH1
