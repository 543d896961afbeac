namespace RENNELIX.Codegen
{
	using System.Runtime.InteropServices;
	using RENNELIX.Common;

	/// <summary>
	/// Provides bus timing parameters for FF H1 networks
	/// </summary>
	public class TSCGBusParameter
	{
		/// <summary>
		/// Values are stored as given, with no range checks, so any byte or ushort is accepted and
		/// reported back unchanged.
		/// </summary>
		public TSCGBusParameter(byte maxResponseDelay, ushort slotTime, byte minInterPduDelay, byte maxSchedulingOverhead)
		{
			this._maxResponseDelay = maxResponseDelay;
			this._slotTime = slotTime;
			this._minInterPduDelay = minInterPduDelay;
			this._maxSchedulingOverhead = maxSchedulingOverhead;
		}

		public byte MaxResponseDelay
		{
			get
			{
				return this._maxResponseDelay;
			}
		}

		public ushort SlotTime
		{
			get
			{
				return this._slotTime;
			}
		}

		public byte MinInterPduDelay
		{
			get
			{
				return this._minInterPduDelay;
			}
		}

		public byte MaxSchedulingOverhead
		{
			get
			{
				return this._maxSchedulingOverhead;
			}
		}

		private byte _maxResponseDelay;
		private ushort _slotTime;
		private byte _minInterPduDelay;
		private byte _maxSchedulingOverhead;
	}


	/// <summary>
	/// Immutable description of one H1 device: node address, tags and the bus timing that applies
	/// to it.
	/// </summary>
	public class TSCGH1Device
	{
		/// <summary>
		/// The tags and bus parameter are kept by reference; null values are not rejected here.
		/// </summary>
		public TSCGH1Device(byte uchNodeAddress, string PDTag, string userTag, TSCGBusParameter busParam)
		{
			this._uchNodeAddress = uchNodeAddress;
			this._PDTag = PDTag;
			this._userTag = userTag;
			this._busParameter = busParam;
		}

		/// <summary>
		/// Returns the NodeAddress of the TSCGH1Device
		/// </summary>
		public byte NodeAddress
		{
			get
			{
				return this._uchNodeAddress;
			}
		}

		/// <summary>
		/// Returns the PDTag of the TSCGH1Device
		/// </summary>
		public string PDTag
		{
			get
			{
				return this._PDTag;
			}
		}

		/// <summary>
		/// Returns the UserTag of the TSCGH1Device
		/// </summary>
		public string UserTag
		{
			get
			{
				return this._userTag;
			}
		}

		/// <summary>
		/// Returns the bus parameter of the TSCG_H1_DEVICE
		/// <seealso> TSCGBusParameter </seealso>
		/// </summary>
		public TSCGBusParameter BusParameter
		{
			get
			{
				return this._busParameter;
			}
		}

		private byte _uchNodeAddress;
		private string _PDTag;
		private string _userTag;
		private TSCGBusParameter _busParameter;

		// End of Class TSCGH1Device
	}


	public partial class TCodeGen : TComponentBase
	{
		/// <summary>
		/// Gets the code generator and schedule generator interfaces from the component factory,
		/// creates Messager and registers its callback object with both interfaces.
		/// </summary>
		public unsafe TCodeGen()
		{
			this._iblCodeGen = CreateInterface<IBLCodeGen2>((factory, ppInterface) => factory->CreateCodeGen(ppInterface));
			this._iblScheduleGen = CreateInterface<IBLScheduleGen2>((factory, ppInterface) => factory->CreateScheduleGen(ppInterface));
			this._messager = new TCITMessager();
			IBLBase* listener = this._messager.GetBase();
			uint status = this._iblCodeGen->AddListener(listener);
			if (status == 0)
			{
				status = this._iblScheduleGen->AddListener(listener);
			}
			if (status != 0)
			{
				throw new TAPIException((TAPIError)status);
			}
			this._hasListener = true;
		}

		private void DisposeManagedResources()
		{
			this.ReleaseUnmanagedResources();
		}


		/// <summary>
		/// Build a valid schedule for a given FF H1 project
		/// </summary>
		/// <param name="projectFilePath">Should be a valid project file (.ffd)</param>
		public void BuildSchedule(string projectFilePath)
		{
			// The single-argument entry points always use the full strategy; the fast one is
			// reachable only through the strategy-taking variants.
			this.BuildSchedule2(TSCGStrategy.Full, projectFilePath);
		}

		/// <summary>
		/// Generates flow control code and device descriptions for a given FF H1 project
		/// </summary>
		/// <param name="projectFilePath">Should be a valid project file (.ffd)</param>
		public void Codegen(string projectFilePath)
		{
			this.Codegen2(TSCGStrategy.Full, projectFilePath);
		}

		/// <summary>
		/// Checks if a given FF H1 project can be generated successfully
		/// </summary>
		/// <param name="projectFilePath">Should be a valid project file (.ffd)</param>
		public void Check(string projectFilePath)
		{
			this.Check2(TSCGStrategy.Full, projectFilePath);
		}

		/// <summary>
		/// Build a valid schedule for a given FF H1 project with the given strategy
		/// </summary>
		/// <param name="strategy">Strategy of the schedule generation</param>
		/// <param name="projectFilePath">Should be a valid project file (.ffd)</param>
		public unsafe void BuildSchedule2(TSCGStrategy strategy, string projectFilePath)
		{
			if (this._iblScheduleGen == null)
			{
				throw new TAPIException(TAPIError.InvalidPointer);
			}
			sbyte* path = Module1.NewString(projectFilePath);
			uint status;
			try
			{
				status = this._iblScheduleGen->BuildSchedule(this.ConvertStrategy(strategy), path);
			}
			finally
			{
				Module1.delete(path);
			}
			if (status != 0)
			{
				throw new TAPIException((TAPIError)status);
			}
		}

		/// <summary>
		/// Generates flow control code and device descriptions for a given FF H1 project with the
		/// given strategy
		/// </summary>
		/// <param name="strategy">Strategy of the code generation</param>
		/// <param name="projectFilePath">Should be a valid project file (.ffd)</param>
		public unsafe void Codegen2(TSCGStrategy strategy, string projectFilePath)
		{
			IBLCodeGen2* codeGen = this.GetCodeGenInterface();
			sbyte* path = Module1.NewString(projectFilePath);
			uint status;
			try
			{
				status = codeGen->Codegen(this.ConvertStrategy(strategy), path);
			}
			finally
			{
				Module1.delete(path);
			}
			if (status != 0)
			{
				throw new TAPIException((TAPIError)status);
			}
		}

		/// <summary>
		/// Checks if a given FF H1 project can be generated successfully with the given strategy
		/// </summary>
		/// <param name="strategy">Strategy of the code generation</param>
		/// <param name="projectFilePath">Should be a valid project file (.ffd)</param>
		public unsafe void Check2(TSCGStrategy strategy, string projectFilePath)
		{
			IBLCodeGen2* codeGen = this.GetCodeGenInterface();
			sbyte* path = Module1.NewString(projectFilePath);
			uint status;
			try
			{
				status = codeGen->Check(this.ConvertStrategy(strategy), path);
			}
			finally
			{
				Module1.delete(path);
			}
			if (status != 0)
			{
				throw new TAPIException((TAPIError)status);
			}
		}

		/// <summary>
		/// Gets TCodeGen's TCITMessager
		/// </summary>
		public TCITMessager Messager
		{
			get
			{
				return this._messager;
			}
		}

		/// <summary>
		/// Implementation of abstract TComponentBase method GetVersionBaseInterface.
		/// </summary>
		protected override unsafe IBLBase* GetVersionBaseInterface()
		{
			return (IBLBase*)GetCodeGenInterface();
		}

		/// <summary>
		/// The code generator interface; throws InvalidPointer when there is none.
		/// </summary>
		internal unsafe IBLCodeGen2* GetCodeGenInterface()
		{
			if (this._iblCodeGen == null)
			{
				throw new TAPIException(TAPIError.InvalidPointer);
			}
			return this._iblCodeGen;
		}

		/// <summary>
		/// Releases what the code generator holds, once: unregisters the messager from both
		/// generator interfaces, disposes the messager, then releases the interfaces.
		/// </summary>
		private unsafe void ReleaseUnmanagedResources()
		{
			if (this._hasListener)
			{
				IBLBase* listener = this._messager.GetBase();
				this._iblScheduleGen->RemoveListener(listener);
				this._iblCodeGen->RemoveListener(listener);
				this._hasListener = false;
			}
			if (this._messager != null)
			{
				this._messager.Dispose();
				this._messager = null;
			}
			if (this._iblScheduleGen != null)
			{
				((IBLBase*)this._iblScheduleGen)->Release();
				this._iblScheduleGen = null;
			}
			if (this._iblCodeGen != null)
			{
				((IBLBase*)this._iblCodeGen)->Release();
				this._iblCodeGen = null;
			}
		}

		/// <summary>
		/// Every value other than Full maps to the fast strategy, so a strategy added later would
		/// silently become fast.
		/// </summary>
		private SCG_STRATEGY ConvertStrategy(TSCGStrategy strategy)
		{
			SCG_STRATEGY result;
			if (strategy == TSCGStrategy.Full)
			{
				result = SCG_STRATEGY.SCG_STRATEGY_FULL;
			}
			else
			{
				result = SCG_STRATEGY.SCG_STRATEGY_FAST;
			}
			return result;
		}


		/// <summary>
		/// Overrides dispose method of TComponentBase.
		/// Required to free all unmanaged resources that are consumed by TCodeGen
		/// </summary>
		/// <param name="disposing">Indicates whether managed resources are released as well</param>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// When disposing, the managed path also releases the unmanaged interfaces, so both
			// paths free native resources; only the flag passed to the base differs.
			if (disposing)
			{
				try
				{
					this.DisposeManagedResources();
				}
				finally
				{
					// The base dispose runs in finally so it still happens if releasing the native
					// interfaces throws.
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					this.ReleaseUnmanagedResources();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		private unsafe IBLCodeGen2* _iblCodeGen;
		private unsafe IBLScheduleGen2* _iblScheduleGen;
		private TCITMessager _messager;
		private bool _hasListener;
	}
}
