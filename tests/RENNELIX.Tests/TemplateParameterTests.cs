/*
 * Checks how TTemplateParameter is built from a native template parameter, using the DD item tree
 * under its parameter node and the address subindex. For a record, the subindex picks a member by
 * name, and a subindex past the last member is rejected. For an array, the subindex itself becomes
 * the member name. A simple variable has no member name. The block comes from the VFD when one is
 * given, otherwise from the parameter node's parent. The set lookup matches on an equal address
 * and skips null entries.
 */
using System.Collections.Generic;
using RENNELIX.LibraryManager;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// Template parameters built from native template parameters over a block's DD item structure,
    /// and found in their set by address.
    /// </summary>
    public unsafe class TemplateParameterTests
    {
        /// <summary>
        /// Short names for the item types used to build the trees below.
        /// </summary>
        private const E_DD_N_ITEM_TYPE Variable = E_DD_N_ITEM_TYPE.ITEM_TYPE_N_VARIABLE;
        private const E_DD_N_ITEM_TYPE Record = E_DD_N_ITEM_TYPE.ITEM_TYPE_N_RECORD;
        private const E_DD_N_ITEM_TYPE Array = E_DD_N_ITEM_TYPE.ITEM_TYPE_N_ARRAY;

        /// <summary>
        /// The root of a tree for block 5.
        /// </summary>
        private static DDSItemStructure Block()
        {
            // No parent, named "AI 1", of block type with handle 5; every tree in these tests
            // hangs under it.
            return new DDSItemStructure(null, new DDSItem("AI 1"), E_DD_N_ITEM_TYPE.ITEM_TYPE_N_BLOCK, 5);
        }

        /// <summary>
        /// A template parameter at address for the parameter node param, as the stack gives it.
        /// </summary>
        private static TTemplateParameter Build(DDSItemStructure param, TDDSAddress address, TFBAPVFD fbapVFD)
        {
            // Gives the template parameter its own reference to param, so disposing the parameter
            // does not use up the reference the tree holds.
            param.AddRef();
            // The native parameter gets the address, a fresh cache value, the item name "OUT" and
            // the parameter node.
            var native = new TemplateParameter(address.ToNative(), new ParameterCacheValue(), new DDSItem("OUT"), param);
            return new TTemplateParameter(native.Interface<IBLTemplateParameter>(), fbapVFD);
        }

        /// <summary>
        /// A simple variable parameter of block 5.
        /// </summary>
        private static DDSItemStructure VariableParameter(DDSItemStructure block)
        {
            // The parameter node has a single variable child, the shape a plain variable is read
            // from.
            var param = new DDSItemStructure(block, new DDSItem("PV"), Variable, 5);
            new DDSItemStructure(param, null, Variable, 5);
            return param;
        }

        [Fact]
        public void RecordMemberIsTheSubIndexthMemberAndItsBlockTheParametersParent()
        {
            var block = Block();
            // Tree: parameter OUT, then a record node with two members, STATUS then VALUE, each
            // over a variable.
            var param = new DDSItemStructure(block, new DDSItem("OUT"), Record, 5);
            var record = new DDSItemStructure(param, null, Record, 5);
            new DDSItemStructure(new DDSItemStructure(record, new DDSItem("STATUS"), E_DD_N_ITEM_TYPE.ITEM_TYPE_N_MEMBER, 5), null, Variable, 5);
            new DDSItemStructure(new DDSItemStructure(record, new DDSItem("VALUE"), E_DD_N_ITEM_TYPE.ITEM_TYPE_N_MEMBER, 5), null, Variable, 5);

            // Subindex 2 picks the second member, VALUE, so members count from 1.
            using (var parameter = Build(param, new TDDSAddress(5, 0x2001, 2, 0), null))
            {
                Assert.Equal(new TDDSAddress(5, 0x2001, 2, 0), parameter.Address);
                Assert.Equal("VALUE", parameter.MemberName);
                Assert.NotNull(parameter.VariableType);
                Assert.NotNull(parameter.Value);
                Assert.Equal("OUT", parameter.Parameter.Name);
                // Without a VFD, the block comes from the parameter node's parent and has handle
                // 5.
                Assert.Equal(5, parameter.Block.Handle);
            }
            // Subindex 3 is past the two members, so construction fails with InvalidArgument.
            Assert.Equal(TAPIError.InvalidArgument, Assert.Throws<TAPIException>(() => Build(param, new TDDSAddress(5, 0x2001, 3, 0), null)).Error);
            block.Release();
        }

        [Fact]
        public void VariableHasNoMemberNameAndItsBlockComesFromTheVFD()
        {
            var block = Block();
            var param = VariableParameter(block);
            // The VFD holds a block with the same handle 5; the parameter must return this very
            // instance.
            var vfdBlock = new TDDSBlock(5, null);
            using (var vfd = new TFBAPVFD(new List<TDDSBlock> { vfdBlock }, null, null, 1, null, null))
            using (var parameter = Build(param, new TDDSAddress(5, 0x2002, 0, 0), vfd))
            {
                Assert.Null(parameter.MemberName);
                Assert.NotNull(parameter.VariableType);
                Assert.Same(vfdBlock, parameter.Block);
            }
            block.Release();
        }

        [Fact]
        public void ArrayElementIsNamedByItsSubIndex()
        {
            var block = Block();
            var param = new DDSItemStructure(block, new DDSItem("XD_SCALE"), Array, 5);
            // Tree: parameter XD_SCALE, then an array node, then a variable element.
            new DDSItemStructure(new DDSItemStructure(param, null, Array, 5), null, Variable, 5);

            using (var parameter = Build(param, new TDDSAddress(5, 0x2003, 3, 0), null))
            {
                // The member name is the subindex as text.
                Assert.Equal("3", parameter.MemberName);
                Assert.NotNull(parameter.VariableType);
            }
            block.Release();
        }

        [Fact]
        public void SetFindsTheParameterWithAnEqualAddress()
        {
            var block = Block();
            var first = Build(VariableParameter(block), new TDDSAddress(5, 0x2001, 0, 0), null);
            var second = Build(VariableParameter(block), new TDDSAddress(5, 0x2002, 0, 0), null);
            // The null entry must be skipped during lookup; the empty set must return null, not
            // throw.
            using (var set = new TTemplateParameterSet(null, new List<TTemplateParameter> { null, first, second }))
            using (var empty = new TTemplateParameterSet(null, new List<TTemplateParameter>()))
            {
                // The match is on an equal address value, not on the same instance.
                Assert.Same(second, set.GetTemplateParameter(new TDDSAddress(5, 0x2002, 0, 0)));
                Assert.Null(set.GetTemplateParameter(new TDDSAddress(5, 0x2004, 0, 0)));
                Assert.Null(empty.GetTemplateParameter(new TDDSAddress(5, 0x2001, 0, 0)));
            }
            // Disposing the set leaves first with a null Parameter, so the set disposes the
            // parameters it holds.
            Assert.Null(first.Parameter);
            block.Release();
        }
    }
}
