/*
 * Exercises the model types one at a time without a stack. It covers lookups of blocks by id and
 * handle, parameters by name, OD descriptions and directory objects by type, HSE capabilities by
 * category, restriction bits, enumeration values, DD address equality and type, and how record
 * types dispose their members. A lookup that misses either returns null or throws TAPIException,
 * and the tests pin down which one happens and which TAPIError each miss gives.
 */
using System.Collections.Generic;
using RENNELIX.LibraryManager;
using RENNELIX.LibraryManager.HelperClasses;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// The library manager's model: device types, VFDs and blocks found by id, handle and name,
    /// capability lookups and DD addresses, enumerations and record types.
    /// </summary>
    public unsafe class LibraryModelTests
    {
        /// <summary>
        /// Builds a plain block whose tag is "TAG" plus its handle, with empty parameter and view
        /// lists; only the handle and the block class matter to the tests that use it.
        /// </summary>
        private static TDDSBlock Block(int hBlock, DDS_N_BLOCK_CLASS blockClass)
        {
            return new TDDSBlock(hBlock, null, 0, 0, 0, 0, blockClass, null, null, 0, 0, new List<TDDSParameter>(), new List<TDDSView>(), null,
                "TAG" + hBlock, 0, 0, 0, 0, (E_N_BLOCK_INSTANCE_TYPE)0);
        }

        /// <summary>
        /// The parameter count passed to the constructor is taken from the list, so it always
        /// matches the parameters given.
        /// </summary>
        private static TStandardBlock StandardBlock(int hBlock, uint ulDDItemId, List<TDDSParameter> parameters)
        {
            return new TStandardBlock(hBlock, null, ulDDItemId, (uint)parameters.Count, 0x0101, 1, DDS_N_BLOCK_CLASS.BLOCK_N_CLASS_INVALID, "AI", null, 0, 0,
                parameters, new List<TDDSView>(), null);
        }

        [Fact]
        public void StandardDeviceTypeFindsBlocksByIdAndHandleAndCreatesAddresses()
        {
            var first = StandardBlock(3, 0x800201D0, new List<TDDSParameter>());
            var second = StandardBlock(4, 0x800201E0, new List<TDDSParameter>());
            using (var deviceType = new TStandardDeviceType(null, new List<TStandardBlock> { first, second }))
            {
                // Lookup by DD item id: 0x800201E0 finds the second block, and an id that no block
                // has gives null rather than an exception.
                Assert.Same(second, deviceType.GetBlockById(0x800201E0));
                Assert.Null(deviceType.GetBlockById(0x1234));
                Assert.Same(first, deviceType.GetBlockByHandle(3));
                Assert.Null(deviceType.GetBlockByHandle(9));
                // The device type builds its address with the given block handle unchanged.
                Assert.Equal(new TDDSAddress(4, 0x2001, 2, 0), deviceType.CreateAddress(4, 0x2001, 2, 0));
            }
        }

        [Fact]
        public void FBAPVFDFindsBlocksByHandleAndItsResourceBlock()
        {
            var transducer = Block(1, DDS_N_BLOCK_CLASS.BLOCK_N_CLASS_INVALID);
            var resource = Block(2, DDS_N_BLOCK_CLASS.BLOCK_N_CLASS_RB);
            using (var vfd = new TFBAPVFD(new List<TDDSBlock> { transducer, resource }, null, null, 1, null, null))
            using (var noResource = new TFBAPVFD(new List<TDDSBlock> { Block(1, DDS_N_BLOCK_CLASS.BLOCK_N_CLASS_INVALID) }, null, null, 1, null, null))
            {
                Assert.Same(transducer, vfd.GetBlockByHandle(1));
                Assert.Null(vfd.GetBlockByHandle(7));
                Assert.Same(resource, vfd.GetResourceBlock());
                // A VFD with no block of class BLOCK_N_CLASS_RB throws ItemNotFound here instead
                // of returning null, unlike GetBlockByHandle.
                Assert.Equal(TAPIError.ItemNotFound, Assert.Throws<TAPIException>(() => noResource.GetResourceBlock()).Error);
                // The VFD's own CreateAddress takes no block handle and puts -1 in its place.
                Assert.Equal(new TDDSAddress(-1, 0x2001, 0, 0), vfd.CreateAddress(0x2001, 0, 0));
            }
        }

        [Fact]
        public void StandardBlockFindsParametersByName()
        {
            var mode = new TDDSParameter(3, null, "MODE_BLK", null, null, 5, false, false);
            var output = new TDDSParameter(3, null, "OUT", null, null, 8, false, false);
            using (var block = StandardBlock(3, 0x800201D0, new List<TDDSParameter> { mode, output }))
            {
                Assert.Same(output, block.GetParameterByName("OUT"));
                // Name lookup is case-sensitive: "OUT" is found and "out" is not.
                Assert.Null(block.GetParameterByName("out"));
            }
        }

        [Fact]
        public void StandardBlockGetsItsParameterCacheFromTheBlockQuery()
        {
            // The parameter cache comes from the block query passed as the last constructor
            // argument; the parameterless GetParameterCache gives an updating cache and false
            // gives a non-updating one.
            var query = new DDSBlockQuery();
            using (var block = new TStandardBlock(3, null, 0, 0, 0, 0, DDS_N_BLOCK_CLASS.BLOCK_N_CLASS_INVALID, null, null, 0, 0,
                new List<TDDSParameter>(), new List<TDDSView>(), query.Interface<IBLDDSBlockQuery2>()))
            using (var updating = block.GetParameterCache())
            using (var still = block.GetParameterCache(false))
            using (updating.Observer)
            using (still.Observer)
            {
                Assert.True(updating.UpdatingEnabled);
                Assert.False(still.UpdatingEnabled);
            }
        }

        [Fact]
        public void VFDTypeFindsODDescriptionsAndDirectoryObjects()
        {
            var vfdType = new TVFDType();
            var linkObjects = new TODDescription(300, 20, E_CFF_N_ODDESC_TYPE.CFF_N_ODDESC_SMB_CFF_LINKBJ);
            var first = new TCFFDirectoryObject(1, 2, 10, 30, 1, (E_CFF_N_DIRECTORY_TYPE)1);
            var second = new TCFFDirectoryObject(2, 2, 10, 40, 1, (E_CFF_N_DIRECTORY_TYPE)1);
            // Before ODDescTable and DirectoryObjects are set, both lookups throw InvalidPointer,
            // which tells a missing table apart from a missing entry.
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => vfdType.GetODDescription(E_CFF_N_ODDESC_TYPE.CFF_N_ODDESC_SMB_CFF_LINKBJ)).Error);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => vfdType.GetDirectoryObject((E_CFF_N_DIRECTORY_TYPE)1)).Error);

            vfdType.ODDescTable = new Dictionary<E_CFF_N_ODDESC_TYPE, TODDescription> { { E_CFF_N_ODDESC_TYPE.CFF_N_ODDESC_SMB_CFF_LINKBJ, linkObjects } };
            vfdType.DirectoryObjects = new List<TCFFDirectoryObject> { first, second };

            Assert.Same(linkObjects, vfdType.GetODDescription(E_CFF_N_ODDESC_TYPE.CFF_N_ODDESC_SMB_CFF_LINKBJ));
            Assert.Equal(TAPIError.ItemNotFound, Assert.Throws<TAPIException>(() => vfdType.GetODDescription(E_CFF_N_ODDESC_TYPE.CFF_N_ODDESC_FUNCTION_BLOCK)).Error);
            // Both directory objects have type 1, and the lookup returns the second one, the later
            // one in the list.
            Assert.Same(second, vfdType.GetDirectoryObject((E_CFF_N_DIRECTORY_TYPE)1));
            // A type that no directory object has gives InvalidArgument, while a missing OD
            // description type gives ItemNotFound.
            Assert.Equal(TAPIError.InvalidArgument, Assert.Throws<TAPIException>(() => vfdType.GetDirectoryObject((E_CFF_N_DIRECTORY_TYPE)2)).Error);
        }

        [Fact]
        public void HSEVFDTypeGivesSessionAndVCRCapabilitiesByCategory()
        {
            var confirmed = new TSessionCapabilities(4, 256, 1024);
            var autonomous = new TSessionCapabilities(2, 128, 512);
            // The two TSessionCapabilities and the trailing 64 and 32 are the confirmed and
            // autonomous values, which the lookups below pick by category.
            var vfdType = new TCFFHSENMVFDType(1, 0, 0, true, (E_CFF_N_H1OD_FORMAT)0, 0, true, false, confirmed, autonomous, 64, 32);

            Assert.Same(confirmed, vfdType.GetSessionCapabilities(E_CFF_N_CAT_SESSION_VCR.CFF_N_CAT_SESSION_VCR_CONF));
            Assert.Same(autonomous, vfdType.GetSessionCapabilities(E_CFF_N_CAT_SESSION_VCR.CFF_N_CAT_SESSION_VCR_AUTO));
            Assert.Equal(64u, vfdType.GetHSEVCRCapabilities(E_CFF_N_CAT_SESSION_VCR.CFF_N_CAT_SESSION_VCR_CONF));
            Assert.Equal(32u, vfdType.GetHSEVCRCapabilities(E_CFF_N_CAT_SESSION_VCR.CFF_N_CAT_SESSION_VCR_AUTO));
            // A category other than CONF or AUTO, here 7, makes both lookups throw
            // InvalidArgument.
            Assert.Equal(TAPIError.InvalidArgument, Assert.Throws<TAPIException>(() => vfdType.GetSessionCapabilities((E_CFF_N_CAT_SESSION_VCR)7)).Error);
            Assert.Equal(TAPIError.InvalidArgument, Assert.Throws<TAPIException>(() => vfdType.GetHSEVCRCapabilities((E_CFF_N_CAT_SESSION_VCR)7)).Error);
        }

        [Fact]
        public void VCRPropertiesTellWhetherAnyBitOfARestrictionIsSet()
        {
            var properties = new TVCRProperties();
            // 0x06 has the bits 0x02 and 0x04 set.
            properties.ulRestrictions = 0x06;

            // 0x06 & 0x02 is 0x02, which is not zero, so that restriction is set; 0x06 & 0x01 is
            // zero, so that one is not.
            Assert.True(properties.IsRestriction((E_CFF_N_VCR_RESTRICTION)0x02));
            Assert.False(properties.IsRestriction((E_CFF_N_VCR_RESTRICTION)0x01));
        }

        [Fact]
        public void LinkCharacteristicsPassFunctionBlockAndLinkDescriptionsToTheParentVFD()
        {
            var functionBlocks = new TODDescription(400, 6, E_CFF_N_ODDESC_TYPE.CFF_N_ODDESC_FUNCTION_BLOCK);
            var parent = new TVFDType();
            parent.ODDescTable = new Dictionary<E_CFF_N_ODDESC_TYPE, TODDescription> { { E_CFF_N_ODDESC_TYPE.CFF_N_ODDESC_FUNCTION_BLOCK, functionBlocks } };
            var link = new TCFFLinkcharateristics();
            // Link characteristics keep no OD table of their own: with no ParentVFDType the lookup
            // throws InvalidPointer, and once a parent is set the call is answered from the
            // parent's table.
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => link.GetODDescription(E_CFF_N_ODDESC_TYPE.CFF_N_ODDESC_FUNCTION_BLOCK)).Error);

            link.ParentVFDType = parent;

            Assert.Same(functionBlocks, link.GetODDescription(E_CFF_N_ODDESC_TYPE.CFF_N_ODDESC_FUNCTION_BLOCK));
            Assert.Equal(TAPIError.ItemNotFound, Assert.Throws<TAPIException>(() => link.GetODDescription((E_CFF_N_ODDESC_TYPE)9)).Error);
        }

        /// <summary>
        /// Holds the same values as TDDSAddress(5, 0x2001, 0, 0) but has a different runtime type,
        /// so equality has to compare types as well as values.
        /// </summary>
        private class DerivedAddress : TDDSAddress
        {
            public DerivedAddress() : base(5, 0x2001, 0, 0)
            {
            }
        }

        [Fact]
        public void DDSAddressesAreEqualByValueAndTypedByTheirParts()
        {
            Assert.True(new TDDSAddress(5, 0x2001, 0, 0).Equals(new TDDSAddress(5, 0x2001, 0, 0)));
            Assert.False(new TDDSAddress(5, 0x2001, 0, 0).Equals(new TDDSAddress(5, 0x2001, 1, 0)));
            // Same four values but a different type, so the addresses are not equal.
            Assert.False(new TDDSAddress(5, 0x2001, 0, 0).Equals(new DerivedAddress()));

            // The address type depends on which parts are set: a block handle with a zero third
            // value gives BLOCK|ID, a nonzero third value gives BLOCK|SI, and a block handle of -1
            // gives MEMBER alone.
            Assert.Equal(E_DD_N_ITEM_ADDRESS_TYPE.ADDRESS_TYPE_BLOCK | E_DD_N_ITEM_ADDRESS_TYPE.ADDRESS_TYPE_ID, new TDDSAddress(5, 0x2001, 0, 0).Type);
            Assert.Equal(E_DD_N_ITEM_ADDRESS_TYPE.ADDRESS_TYPE_BLOCK | E_DD_N_ITEM_ADDRESS_TYPE.ADDRESS_TYPE_SI, new TDDSAddress(5, 0x2001, 2, 7).Type);
            Assert.Equal(E_DD_N_ITEM_ADDRESS_TYPE.ADDRESS_TYPE_MEMBER, new TDDSAddress(-1, 0x2001, 0, 7).Type);
        }

        [Fact]
        public void EnumerationFindsValuesWithoutTheMask()
        {
            var values = new List<TDDSEnumValue> { new TDDSEnumValue(1, "Auto", null), new TDDSEnumValue(8, "Man", null) };
            using (var enumeration = new TDDSEnumeration(true, 0x01, values))
            using (var empty = new TDDSEnumeration(false, 0, null))
            {
                // The mask 0x01 is not stripped before the lookup: 9 with bit 0x01 cleared would
                // be 8, yet 9 is not found, so only the exact values 1 and 8 match.
                Assert.True(enumeration.IsInEnumeration(8));
                Assert.False(enumeration.IsInEnumeration(9));
                // An enumeration built with a null value list answers false rather than throwing.
                Assert.False(empty.IsInEnumeration(1));
            }
        }

        [Fact]
        public void RecordTypeGivesItsMemberTypesAndDisposesThem()
        {
            var item = new DDSItem("float");
            // AddRef gives the test a reference of its own, so the final Release reaching zero
            // shows that disposing the record let go of whatever the member type held.
            item.AddRef();
            // The null member has to be skipped when the record disposes its members.
            var memberTypes = new List<TDDSVarType> { new TDDSVarType(3, item.Interface<IBLDDSItem>()), null };
            var record = new TDDSRecordType(3, null, memberTypes);

            // The record hands back its member type list itself, not a copy.
            Assert.Same(memberTypes, record.CreateVarTypeEnumerator());
            record.Dispose();
            Assert.Equal(0u, item.Release());
        }
    }
}
