namespace RENNELIX.Download
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using RENNELIX.Common;
	using RENNELIX.LibraryManager;

	/// <summary>
	/// Abstract class that serves as basis for all difference items.
	/// </summary>
	internal abstract partial class TDifferenceItemBase : IDifferenceItemBase
	{
		/// <summary>
		/// Gets the DifferenceItemType
		/// </summary>
		/// <value>
		/// Type: DifferenceItemType
		/// Gets the DifferenceItemType.
		/// </value>
		public virtual DifferenceItemType ItemType
		{
			get
			{
				return this._itemType;
			}
		}

		/// <summary>
		/// Gets the ChangeKind of the item.
		/// </summary>
		/// <value>
		/// Type: ChangeKind
		/// Gets the ChangeKind.
		/// </value>
		public virtual ChangeKind Kind
		{
			get
			{
				return this._kind;
			}
		}

		/// <summary>
		/// Gets this item's parent item.
		/// </summary>
		/// <value>
		/// Type: IDifferenceItemBase
		/// The parent item
		/// </value>
		public virtual IDifferenceItemBase Parent
		{
			get
			{
				return this._parent;
			}
		}

		/// <summary>
		/// Gets the list of childs of this item.
		/// </summary>
		/// <value>
		/// Type: List&lt;IDifferenceItemBase>
		/// A list of child items
		/// </value>
		public virtual List<IDifferenceItemBase> Children
		{
			get
			{
				// Returns a copy, so adding to or removing from the result does not change this
				// item's children; use AddChild to extend the tree.
				List<IDifferenceItemBase> result = new List<IDifferenceItemBase>(this._childs);
				return result;
			}
		}


		/// <summary>
		/// Keeps the parent item, starts with no children and reads the item type and the change
		/// kind of the native item.
		/// </summary>
		protected unsafe TDifferenceItemBase(TDifferenceItemBase parent, IBLDiffItemBase* item)
		{
			uint value = 0;
			this._parent = parent;
			this._childs = new List<IDifferenceItemBase>();
			item->GetItemType(&value);
			this._itemType = (DifferenceItemType)value;
			item->GetChangeKind(&value);
			this._kind = (ChangeKind)value;
		}

		public void AddChild(IDifferenceItemBase item)
		{
			// Null children are refused, but readers such as Source and Sinks still check for null
			// items.
			if (item == null)
			{
				throw new TAPIException(TAPIError.InvalidPointer);
			}
			this._childs.Add(item);
		}

		protected ChangeKind _kind;
		protected DifferenceItemType _itemType;
		protected TDifferenceItemBase _parent;
		protected List<IDifferenceItemBase> _childs;
	}



	internal abstract class TDifferenceConfigurationItemBase : TDifferenceItemBase, IDifferenceConfigurationItemBase
	{
		/// <summary>
		/// Passes the parent item and the native item to the base and reads the application ID and
		/// the user tag.
		/// </summary>
		protected unsafe TDifferenceConfigurationItemBase(TDifferenceItemBase parent, IBLDiffItemBase* item) : base(parent, item)
		{
			sbyte* text = null;
			item->GetApplicationId(&text);
			this._appId = new string(text);
			item->GetUserTag(&text);
			this._userTag = new string(text);
		}

		/// <summary>
		/// Gets the application ID of this configuration item
		/// </summary>
		/// <value>
		/// Type: String
		/// Application ID of this configuration item
		/// </value>
		public virtual string ApplicationId
		{
			get
			{
				return this._appId;
			}
		}

		/// <summary>
		/// Gets the user tag of this configuration item
		/// </summary>
		/// <value>
		/// Type: String
		/// User tag of this configuration item
		/// </value>
		public virtual string UserTag
		{
			get
			{
				return this._userTag;
			}
		}

		private string _appId;
		private string _userTag;
	}



	internal class TDifferenceBlock : TDifferenceConfigurationItemBase, IDifferenceBlock
	{
		/// <summary>
		/// Passes the parent item and the native block to the base and reads the block information.
		/// </summary>
		public unsafe TDifferenceBlock(TDifferenceItemBase parent, IBLDiffBlock* item) : base(parent, (IBLDiffItemBase*)item)
		{
			uint index = 0;
			ushort profile = 0;
			ushort profileRevision = 0;
			sbyte* tag = null;
			item->GetBlockInfo(&index, &profile, &profileRevision, &tag);
			this._info = new TBlockConnectionInfo(index, profile, profileRevision, new string(tag));
		}

		/// <summary>
		/// Gets the connection block (e. g. Publisher, Subscriber, Alarm...) information
		/// </summary>
		/// <value>
		/// Type: TBlockConnectionInfo
		/// Connection block (e. g. Publisher, Subscriber, Alarm...) information.
		/// </value>
		public virtual TBlockConnectionInfo BlockInfo
		{
			get
			{
				return this._info;
			}
		}

		private TBlockConnectionInfo _info;
	}



	internal class TDifferenceDevice : TDifferenceConfigurationItemBase, IDifferenceDevice
	{
		/// <summary>
		/// Passes the parent item and the native item to the base and reads the device address and
		/// the device type identification.
		/// </summary>
		public unsafe TDifferenceDevice(TDifferenceItemBase parent, IBLDiffItemBase* item) : base(parent, item)
		{
			IBLBase* address = null;
			uint manufacId = 0;
			ushort devType = 0;
			byte devRev = 0;
			byte ddRev = 0;
			item->GetAddress(&address);
			this._address = TCLAddressSpec.FromNative(address);
			item->GetDeviceIdentification(&manufacId, &devType, &devRev, &ddRev);
			this._type = new TDeviceIdentification(manufacId, devType, devRev, ddRev);
		}


		/// <summary>
		/// Gets the FF H1 address of the this FF device
		/// </summary>
		/// <value>
		/// Type: TCLAddressSpec
		/// Address of this FF device
		/// </value>
		public virtual TCLAddressSpec Address
		{
			get
			{
				return this._address;
			}
		}

		/// <summary>
		/// Gets the device type identification of this FF device
		/// </summary>
		/// <value>
		/// Type: TDeviceIdentification
		/// Device type identification of this FF device
		/// </value>
		public virtual TDeviceIdentification DeviceTypeIdentification
		{
			get
			{
				return this._type;
			}
		}

		private TCLAddressSpec _address;
		private TDeviceIdentification _type;

		// End of Class TDifferenceDevice
	}



	/// <summary>
	/// Pairs a difference block with the native block pointer it came from; the pointer value
	/// serves as the dictionary key.
	/// </summary>
	internal class TBlockLookupItem
	{
		public unsafe TBlockLookupItem(TDifferenceBlock block, IBLDiffBlock* key)
		{
			this._block = block;
			// The pointer is widened to ulong so that it can key a Dictionary; it is only
			// compared, never dereferenced through this value.
			this._key = (ulong)((long)key);
		}

		public TDifferenceBlock Block
		{
			get
			{
				return this._block;
			}
		}

		public TDifferenceDevice Device
		{
			get
			{
				IDifferenceItemBase differenceItemBase = null;
				TDifferenceDevice result;
				Type right;
				Type left = null;
				left = typeof(TDifferenceDevice);
				// The parent counts as a device only when its runtime type is exactly
				// TDifferenceDevice; a subclass of it gives null.
				differenceItemBase = this._block.Parent;
				if (differenceItemBase == null)
				{
					result = null;
				}
				else
				{
					right = differenceItemBase.GetType();
					if (right.Equals(left))
					{
						result = (TDifferenceDevice)differenceItemBase;
					}
					else
					{
						result = null;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Returns the hash key
		/// </summary>
		public ulong Key
		{
			get
			{
				return this._key;
			}
		}

		private TDifferenceBlock _block;
		private ulong _key;
	}


	internal class TDifferenceConnection : TDifferenceItemBase, IDifferenceConnection
	{
		public unsafe TDifferenceConnection(TDifferenceItemBase parent, IBLDiffConnection* item) : base(parent, (IBLDiffItemBase*)item)
		{
			if (item == null)
			{
				throw new TAPIException(TAPIError.InvalidPointer);
			}
		}

		/// <summary>
		/// Gets the connection's source
		/// </summary>
		/// <value>
		///  Type: IDifferenceConnectionEndpoint
		/// Connection source: a FF H1 connection endpoint
		/// </value>
		public virtual IDifferenceConnectionEndpoint Source
		{
			get
			{
				IDifferenceItemBase differenceItemBase = null;
				int index;
				IDifferenceConnectionEndpoint result = null;
				IDifferenceConnectionEndpoint thisReturn;
				Type right;
				Type left = null;
				// Children is a copy, so each use of it in this loop allocates a new list.
				int count = this.Children.Count;
				for (index = 0; index < count; index++)
				{
					differenceItemBase = this.Children[index];
					if (differenceItemBase != null && differenceItemBase.ItemType == DifferenceItemType.ConnectionSource)
					{
						break;
					}
				}
				// When the loop ends without a match, the last child looked at is discarded so
				// that a non-source is never returned.
				if (index >= count)
				{
					differenceItemBase = null;
				}
				if (differenceItemBase == null)
				{
					thisReturn = null;
				}
				else
				{
					left = typeof(TDifferenceConnectionEndpoint);
					right = differenceItemBase.GetType();
					// An item tagged ConnectionSource whose type is not exactly
					// TDifferenceConnectionEndpoint gives null rather than an invalid cast.
					if (right.Equals(left))
					{
						result = (TDifferenceConnectionEndpoint)differenceItemBase;
					}
					thisReturn = result;
				}
				return thisReturn;
			}
		}

		/// <summary>
		/// Gets the
		/// Type: List&lt;IDifferenceConnectionEndpoint>
		/// connection's list of sinks
		/// </summary>
		/// <value>
		/// List of sinks
		/// </value>
		public virtual List<IDifferenceConnectionEndpoint> Sinks
		{
			get
			{
				List<IDifferenceConnectionEndpoint> thisReturn = new List<IDifferenceConnectionEndpoint>();
				Type left = typeof(TDifferenceConnectionEndpoint);
				int count = this.Children.Count;
				for (int index = 0; index < count; index++)
				{
					IDifferenceItemBase differenceItemBase = this.Children[index];
					// Keeps every child of type exactly TDifferenceConnectionEndpoint tagged as a
					// sink, in child order; the result is empty, never null, when none match.
					if (differenceItemBase != null && differenceItemBase.ItemType == DifferenceItemType.ConnectionSink)
					{
						Type right = differenceItemBase.GetType();
						if (right.Equals(left))
						{
							IDifferenceConnectionEndpoint diffConnectionEndpoint = (TDifferenceConnectionEndpoint)differenceItemBase;
							thisReturn.Add(diffConnectionEndpoint);
						}
					}
				}
				return thisReturn;
			}
		}
	}


	internal class TDifferenceConnectionEndpoint : TDifferenceConfigurationItemBase, IDifferenceConnectionEndpoint
	{
		/// <summary>
		/// Passes the parent item and the native item to the base and reads the name; an endpoint of
		/// item type ConnectionSource is the source. The associated block is set by the builder.
		/// </summary>
		public unsafe TDifferenceConnectionEndpoint(TDifferenceItemBase parent, IBLDiffItemBase* item) : base(parent, item)
		{
			sbyte* name = null;
			this._source = this._itemType == DifferenceItemType.ConnectionSource;
			item->GetName(&name);
			this._name = new string(name);
		}

		/// <summary>
		/// Gets if the connection endpoint acts as source or sinks
		/// </summary>
		/// <returns>
		/// Type: Boolean
		/// If the connection endpoint acts as source or sinks
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsSource()
		{
			return this._source;
		}

		/// <summary>
		/// Gets the name of the this connection endpoint
		/// </summary>
		/// <value>
		/// Type: string
		/// The name of this connection endpoint.
		/// </value>
		public virtual string Name
		{
			get
			{
				return this._name;
			}
		}

		/// <summary>
		/// Gets the IDifferenceBlock belonging to the connection endpoint
		/// </summary>
		/// <value>
		/// Type: IDifferenceBlock
		/// The IDifferenceBlock belonging to the connection endpoint
		/// </value>
		public virtual IDifferenceBlock AssociatedFunctionBlock
		{
			get
			{
				return this._block;
			}
			set
			{
				this._block = value;
			}
		}

		private bool _source;
		private string _name;
		private IDifferenceBlock _block;
	}


	internal partial class TTraverseContainer : IDisposable
	{
		/// <summary>
		/// Holds a native item, with the reference the walk got for it, until disposed; reads its
		/// item type. The parent is the difference item it becomes a child of (null for a root item).
		/// </summary>
		public unsafe TTraverseContainer(IBLDiffItemBase* item, TDifferenceItemBase parent, [MarshalAs(UnmanagedType.U1)] bool root)
		{
			uint itemType = 0;
			this._item = item;
			this._parent = parent;
			this._root = root;
			item->GetItemType(&itemType);
			this._itemType = (DifferenceItemType)itemType;
		}

		private void DisposeManagedResources()
		{
			this.ReleaseUnmanagedResources();
		}

		/// <summary>
		/// Releases the native difference item once; later calls do nothing. The parent item is
		/// not owned and is left alone.
		/// </summary>
		private unsafe void ReleaseUnmanagedResources()
		{
			if (this._item != null)
			{
				((IBLBase*)this._item)->Release();
				this._item = null;
			}
		}

		public unsafe IBLDiffItemBase* Item
		{
			get
			{
				return this._item;
			}
		}

		public DifferenceItemType ItemType
		{
			get
			{
				return this._itemType;
			}
		}

		public TDifferenceItemBase Parent
		{
			get
			{
				return this._parent;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsRootItem()
		{
			return this._root;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			if (r)
			{
				this.DisposeManagedResources();
			}
			else
			{
				this.ReleaseUnmanagedResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private unsafe IBLDiffItemBase* _item;
		private DifferenceItemType _itemType;
		private TDifferenceItemBase _parent;
		private bool _root;
	}


	/// <summary>
	/// Builds the difference information from an <i>IBLDiffItemBase</i>, referenced by an <i>IBLDiffReportLoadedVsLoaded</i> or <i>IBLDiffReportLoadedVsFile</i> object
	/// </summary>
	internal class TDifferenceItemBuilder : ILoadedDataDifferences, IDisposable
	{
		private void DisposeManagedResources()
		{
			this.Clear();
		}

		public TDifferenceItemBuilder()
		{
			this._alarmConfigurationChange = ChangeKind.NotChanged;
			this._rootItemList = new List<IDifferenceConfigurationItemBase>();
			// Blocks are keyed by the address of their native diff block, so each native block
			// maps to a single lookup item.
			this._blockLookupTable = new Dictionary<ulong, TBlockLookupItem>();
			this._connectionEndpointList = new List<IDifferenceConnectionEndpoint>();
			this._connectionList = new List<IDifferenceConnection>();
		}

		/// <summary>
		/// Gets the change kind of the alarm configuration
		/// </summary>
		/// <value>
		/// Type: ChangeKind
		/// The change kind of the alarm configuration
		/// </value>
		public virtual ChangeKind AlarmConfigurationChange
		{
			get
			{
				return this._alarmConfigurationChange;
			}
		}

		/// <summary>
		/// Gets all fb connections within the loadeddata
		/// </summary>
		/// <value>
		/// Type: List&lt;IDifferenceConnection>
		/// List of all fb connections within the loadeddata
		/// </value>
		public virtual List<IDifferenceConnection> Connections
		{
			// The live internal list is returned rather than a copy, so callers can change the
			// builder's state through it.
			get
			{
				return this._connectionList;
			}
		}

		/// <summary>
		/// Gets a list of device oder block differences within the loadeddata
		/// </summary>
		/// <value>
		/// Type: List&lt;IDifferenceConfigurationItemBase>
		/// List of deviceand block differences within the loadeddata
		/// </value>
		public virtual List<IDifferenceConfigurationItemBase> RootItems
		{
			get
			{
				return this._rootItemList;
			}
		}

		/// <summary>
		/// Get the connections of the specified device
		/// </summary>
		/// <param name="device">device</param>
		/// <returns>Type: List&lt;IDifferenceConnection>
		/// List of device connections</returns>
		public virtual List<IDifferenceConnection> DeviceConnections(IDifferenceDevice device)
		{
			// A connection is found through its endpoints: the endpoint's block must belong to the
			// given device, and the endpoint's parent must be exactly a TDifferenceConnection.
			Type left = typeof(TDifferenceDevice);
			Type left2 = typeof(TDifferenceConnection);
			List<IDifferenceConnection> result = new List<IDifferenceConnection>();
			int count = this._connectionEndpointList.Count;
			for (int index = 0; index < count; index++)
			{
				IDifferenceConnectionEndpoint endpoint = this._connectionEndpointList[index];
				if (endpoint == null)
				{
					continue;
				}
				IDifferenceBlock fb = endpoint.AssociatedFunctionBlock;
				if (fb == null)
				{
					continue;
				}
				IDifferenceItemBase differenceItemBase = fb.Parent;
				if (differenceItemBase == null)
				{
					continue;
				}
				Type right = differenceItemBase.GetType();
				if (!right.Equals(left))
				{
					continue;
				}
				TDifferenceDevice blockDevice = (TDifferenceDevice)differenceItemBase;
				// Matched with Equals, which for these classes compares by reference unless it is
				// overridden.
				if (!blockDevice.Equals(device))
				{
					continue;
				}
				differenceItemBase = endpoint.Parent;
				if (differenceItemBase == null)
				{
					continue;
				}
				right = differenceItemBase.GetType();
				if (!right.Equals(left2))
				{
					continue;
				}
				IDifferenceConnection diffConnection = (TDifferenceConnection)differenceItemBase;
				// Several endpoints of one device can share a connection, so each connection is
				// added once; order follows the first endpoint that reaches it.
				if (!result.Contains(diffConnection))
				{
					result.Add(diffConnection);
				}
			}
			return result;
		}

		/// <summary>
		/// Gets the connection endpoints of the specified block
		/// </summary>
		/// <param name="block">Block</param>
		/// <returns>Type: List&lt;IDifferenceConnectionEndpoint>
		/// List of block connections</returns>
		public virtual List<IDifferenceConnectionEndpoint> FunctionBlockConnectionEndpoints(IDifferenceBlock block)
		{
			List<IDifferenceConnectionEndpoint> result = new List<IDifferenceConnectionEndpoint>();
			int count = this._connectionEndpointList.Count;
			for (int index = 0; index < count; index++)
			{
				IDifferenceConnectionEndpoint endpoint = this._connectionEndpointList[index];
				if (endpoint == null)
				{
					continue;
				}
				// Endpoints with no associated block never match, even when the block passed in is
				// null.
				if (endpoint.AssociatedFunctionBlock != null && endpoint.AssociatedFunctionBlock.Equals(block))
				{
					result.Add(endpoint);
				}
			}
			return result;
		}

		/// <summary>
		/// Fills the builder from the native difference report the stack passes: the report's
		/// children are the root items and its change kind is that of the alarm configuration. The
		/// items are walked level by level, each under its parent; blocks go into the lookup table,
		/// connections and connection endpoints into their lists, and each endpoint then gets the
		/// block its native item names. An item of unknown type is left out with its children. A
		/// null report leaves the builder empty.
		/// </summary>
		public unsafe void Build(IBLDiffItemBase* report)
		{
			Queue<TTraverseContainer> pending = new Queue<TTraverseContainer>();
			List<KeyValuePair<IDifferenceConnectionEndpoint, ulong>> endpointBlocks = new List<KeyValuePair<IDifferenceConnectionEndpoint, ulong>>();
			uint kind = 0;
			if (report == null)
			{
				return;
			}
			report->GetChangeKind(&kind);
			this._alarmConfigurationChange = (ChangeKind)kind;
			TDifferenceItemBuilder.EnqueueChildren(pending, report, null, true);
			while (pending.Count > 0)
			{
				TTraverseContainer container = pending.Dequeue();
				try
				{
					TDifferenceItemBase item = this.CreateItem(container, endpointBlocks);
					if (item != null)
					{
						TDifferenceItemBuilder.EnqueueChildren(pending, container.Item, item, false);
					}
				}
				finally
				{
					container.Dispose();
				}
			}
			foreach (KeyValuePair<IDifferenceConnectionEndpoint, ulong> endpointBlock in endpointBlocks)
			{
				TBlockLookupItem lookupItem = null;
				if (this._blockLookupTable.TryGetValue(endpointBlock.Value, out lookupItem))
				{
					endpointBlock.Key.AssociatedFunctionBlock = lookupItem.Block;
				}
			}
		}

		/// <summary>
		/// Queues a container for each child of the native item; each child comes with one reference,
		/// which its container releases.
		/// </summary>
		private static unsafe void EnqueueChildren(Queue<TTraverseContainer> pending, IBLDiffItemBase* item, TDifferenceItemBase parent, bool root)
		{
			uint count = 0;
			item->GetChildCount(&count);
			for (uint index = 0; index < count; index++)
			{
				IBLDiffItemBase* child = null;
				if (item->GetChild(index, &child) == 0)
				{
					pending.Enqueue(new TTraverseContainer(child, parent, root));
				}
			}
		}

		/// <summary>
		/// The difference item for the container's native item, by its item type, entered where it
		/// belongs: a root configuration item into the root items, any other item under its parent;
		/// a block into the lookup table, a connection and an endpoint into their lists, with the key
		/// of the endpoint's native block noted in endpointBlocks. Null for an unknown item type.
		/// </summary>
		private unsafe TDifferenceItemBase CreateItem(TTraverseContainer container, List<KeyValuePair<IDifferenceConnectionEndpoint, ulong>> endpointBlocks)
		{
			TDifferenceItemBase result;
			switch (container.ItemType)
			{
				case DifferenceItemType.Device:
					result = new TDifferenceDevice(container.Parent, container.Item);
					break;
				case DifferenceItemType.Block:
				{
					TDifferenceBlock block = new TDifferenceBlock(container.Parent, (IBLDiffBlock*)container.Item);
					TBlockLookupItem lookupItem = new TBlockLookupItem(block, (IBLDiffBlock*)container.Item);
					this._blockLookupTable[lookupItem.Key] = lookupItem;
					result = block;
					break;
				}
				case DifferenceItemType.Connection:
				{
					TDifferenceConnection connection = new TDifferenceConnection(container.Parent, (IBLDiffConnection*)container.Item);
					this._connectionList.Add(connection);
					result = connection;
					break;
				}
				case DifferenceItemType.ConnectionSource:
				case DifferenceItemType.ConnectionSink:
				{
					IBLDiffBlock* nativeBlock = null;
					TDifferenceConnectionEndpoint endpoint = new TDifferenceConnectionEndpoint(container.Parent, container.Item);
					container.Item->GetBlock(&nativeBlock);
					endpointBlocks.Add(new KeyValuePair<IDifferenceConnectionEndpoint, ulong>(endpoint, (ulong)((long)nativeBlock)));
					this._connectionEndpointList.Add(endpoint);
					result = endpoint;
					break;
				}
				case DifferenceItemType.H1Link:
					result = new TDifferenceH1Link(container.Parent, container.Item);
					break;
				case DifferenceItemType.Parameter:
					result = new TDifferenceParameter(container.Parent, container.Item);
					break;
				default:
					return null;
			}
			if (!container.IsRootItem())
			{
				container.Parent.AddChild(result);
			}
			else if (result is IDifferenceConfigurationItemBase)
			{
				this._rootItemList.Add((IDifferenceConfigurationItemBase)result);
			}
			return result;
		}

		/// <summary>
		/// Each list is null-checked so that Clear also runs on a partly built builder; only the
		/// lists are emptied and the items they held are not disposed.
		/// </summary>
		private void Clear()
		{
			if (this._rootItemList != null)
			{
				this._rootItemList.Clear();
			}
			if (this._blockLookupTable != null)
			{
				this._blockLookupTable.Clear();
			}
			if (this._connectionEndpointList != null)
			{
				this._connectionEndpointList.Clear();
			}
			if (this._connectionList != null)
			{
				this._connectionList.Clear();
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			// The builder owns no unmanaged state, so finalization (r false) does nothing.
			if (r)
			{
				this.DisposeManagedResources();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private ChangeKind _alarmConfigurationChange;
		private List<IDifferenceConfigurationItemBase> _rootItemList;
		private List<IDifferenceConnectionEndpoint> _connectionEndpointList;
		private List<IDifferenceConnection> _connectionList;
		private Dictionary<ulong, TBlockLookupItem> _blockLookupTable;
	}




	/// <summary>
	/// Class for differences between a H1 link configuration in <i>belvilor.profile file</i> and the H1 link configuration download technology data in the <i>FF DDProject file (*.ffd)</i>.
	/// The FF download technology data contains a speculative configuration of the links that wil be built when executing the
	/// NI-FBUS Configuration Software for H1 Networks.
	/// </summary>
	internal class TDifferenceH1Link : TDifferenceConfigurationItemBase, IDifferenceH1Link
	{
		/// <summary>
		/// Passes the parent item and the native item to the base and reads the link address.
		/// </summary>
		public unsafe TDifferenceH1Link(TDifferenceItemBase parent, IBLDiffItemBase* item) : base(parent, item)
		{
			IBLBase* address = null;
			item->GetAddress(&address);
			this._address = TCLAddressSpec.FromNative(address);
		}

		/// <summary>
		/// Gets the CLAddressSpec of the H1 link.
		/// </summary>
		/// <value>Address of the H1 link</value>
		public virtual TCLAddressSpec Address
		{
			get
			{
				return this._address;
			}
		}

		private TCLAddressSpec _address;
	}


	internal class TDifferenceParameter : TDifferenceItemBase, IDifferenceParameter
	{
		/// <summary>
		/// Passes the parent item and the native item to the base and reads the parameter's name,
		/// index and subindex and its two flags.
		/// </summary>
		public unsafe TDifferenceParameter(TDifferenceItemBase parent, IBLDiffItemBase* item) : base(parent, item)
		{
			sbyte* name = null;
			uint index = 0;
			uint subIndex = 0;
			byte indexRelative = 0;
			byte structured = 0;
			item->GetName(&name);
			this._name = new string(name);
			item->GetParameterIndex(&index, &subIndex, &indexRelative, &structured);
			this._index = index;
			this._subIndex = subIndex;
			this._indexRelative = indexRelative != 0;
			this._structuredParameter = structured != 0;
		}

		public virtual string Name
		{
			get
			{
				return this._name;
			}
		}

		public virtual uint Index
		{
			get
			{
				return this._index;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsIndexRelative()
		{
			return this._indexRelative;
		}

		public virtual uint SubIndex
		{
			get
			{
				return this._subIndex;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsStructuredParameter()
		{
			return this._structuredParameter;
		}

		private bool _indexRelative;
		private bool _structuredParameter;
		private string _name;
		private uint _index;
		private uint _subIndex;
	}


	/// <summary>
	/// Holds the delegates that native download callbacks go through; while native code may still
	/// call them, they have to stay referenced so the garbage collector does not collect them.
	/// </summary>
	internal class TDownloadDelegates
	{
		public TDownloadDelegates.TOnDownloadStartDelegate OnDownloadStart;

		public TDownloadDelegates.TOnDownloadItemDelegate OnDownloadItem;

		public TDownloadDelegates.TOnDownloadErrorDelegate OnDownloadError;

		public TDownloadDelegates.TOnDownloadProgressDelegate OnDownloadProgress;

		public TDownloadDelegates.TOnDownloadCompleteDelegate OnDownloadComplete;

		public TDownloadDelegates.TOnDownloadSectionDelegate OnDownloadSection;

		public TDownloadDelegates.TOnLoadedDataDiffCompleteDelegate OnLoadedDataDiffComplete;

		public delegate void TOnDownloadCompleteDelegate(uint ulErrCount);

		/// <summary>
		/// The string arguments arrive as native char pointers; the handlers copy them into managed
		/// strings before they are used.
		/// </summary>
		public unsafe delegate void TOnDownloadErrorDelegate(sbyte* pszAppId, sbyte* pszName, sbyte* pszDevId, uint ulVfdRef, uint ulIndex, uint ulSubIndex, byte nErrorClass, byte nErrorCode, short nAddCode, sbyte* pszAddDescr, sbyte* pszErrorDescr);

		public unsafe delegate void TOnDownloadItemDelegate(sbyte* pszAppId, sbyte* pszName, sbyte* pszDevId, uint ulVfdRef, uint ulIndex, uint ulSubIndex);

		public delegate void TOnDownloadProgressDelegate(uint ulObjects, uint ulObjectCount);

		public unsafe delegate void TOnDownloadSectionDelegate(sbyte* pszAppId, sbyte* pszDisplayString);

		public delegate void TOnDownloadStartDelegate();

		public unsafe delegate void TOnLoadedDataDiffCompleteDelegate(uint err, uint iid, IBLBase* pInterface);

		// End of Class TDownloadDelegates
	}
}
