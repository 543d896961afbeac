/*
 * Covers the validation rules for HSE and H1 network access properties, H1 assignment properties
 * and upload filters. ValidateProperties returns null when nothing is wrong; otherwise it returns
 * an enumerator of results, one per violated rule, in a fixed order. The Results helper turns that
 * enumerator into a list of result codes, so each test can compare against the exact expected
 * sequence. Assignment properties answer with a single IsValid flag. Upload filters return one
 * code, and TUploadOptions.AddFilter throws instead of adding a filter that fails.
 */
using System.Collections.Generic;
using RENNELIX.Common;
using RENNELIX.CommLayer;
using RENNELIX.CommLayerH1;
using RENNELIX.Upload;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// The validation rules of the network access, assignment and upload properties.
    /// </summary>
    public class PropertiesTests
    {
        /// <summary>
        /// A null enumerator gives an empty list, so a valid property set can go through the same
        /// helper; code picks the enum value out of each result.
        /// </summary>
        private static List<T> Results<T>(IEnumerator<INetworkAccessPropertiesValidationResult> results, System.Converter<INetworkAccessPropertiesValidationResult, T> code)
        {
            var list = new List<T>();
            while (results != null && results.MoveNext())
            {
                list.Add(code(results.Current));
            }
            return list;
        }

        /// <summary>
        /// Only the address, data size, message length and close time vary; the other constructor
        /// arguments stay fixed at values that pass.
        /// </summary>
        private static List<EnumHSENetworkAccessPropertiesValidationResult> Hse(string ip, uint maxDataSize = 512, uint maxMessageLength = 512, ushort closeTime = 180)
        {
            // Positions follow the constructor: maxDataSize first, ip fifth, closeTime seventh,
            // maxMessageLength last.
            var properties = new THseProperties(maxDataSize, 50, 32, 200, ip, "0", closeTime, 0, maxMessageLength);
            return Results(properties.ValidateProperties(), r => ((THsePropertiesValidationResult)r).Result);
        }

        [Fact]
        public void HsePropertiesReportEachViolatedRule()
        {
            // Valid with close time 180 and a message length of 0, so the result is null, not an
            // empty enumerator.
            Assert.Null(new THseProperties(512, 50, 32, 200, "10.0.0.1", "0", 180, 0, 0).ValidateProperties());
            // A null address gives only IPAddress1Null, even though data size 1 is below message
            // length 2 and close time 0 fails. The other checks are not reached once the address
            // is missing.
            Assert.Equal(new[] { EnumHSENetworkAccessPropertiesValidationResult.IPAddress1Null }, Hse(null, 1, 2, 0));
            Assert.Equal(new[] { EnumHSENetworkAccessPropertiesValidationResult.IPAddress1Null }, Hse("0.0.0.0"));
            Assert.Equal(new[] { EnumHSENetworkAccessPropertiesValidationResult.IPAddress1Multicast }, Hse("224.0.0.1"));
            Assert.Equal(new[] { EnumHSENetworkAccessPropertiesValidationResult.IPAddress1Broadcast }, Hse("10.0.0.255"));
            Assert.Equal(new[] { EnumHSENetworkAccessPropertiesValidationResult.IPAddressFormatException }, Hse("10.0.x.1"));
            // Data size 512 against message length 600 fails, and close time 0 fails while 180
            // passes. The data size result comes first.
            Assert.Equal(new[] { EnumHSENetworkAccessPropertiesValidationResult.MaxDataSizeTooSmall, EnumHSENetworkAccessPropertiesValidationResult.InactiveCloseTimeOutOfRange },
                Hse("10.0.0.1", 512, 600, 0));
        }

        [Fact]
        public void H1PropertiesReportEachViolatedRule()
        {
            // The smallest valid set: a tag plus one unpolled node, with every other property at
            // its default.
            var valid = new TFFusbNetworkAccessProperties { PhysicalDeviceTag = "HOST", NumUnpolledNodes = 1 };
            Assert.Null(valid.ValidateProperties());

            // Every property here breaks its own rule, so the expected list shows one result per
            // property in checking order.
            var mobiLink = new TMobiLinkNetworkAccessProperties
            {
                PhysicalDeviceTag = "B@D#",
                SlotTime = 0,
                MaxResponseDelay = 12,
                FirstUnpolledNode = 19,
                LiveListPollTime = 3600001,
                NodeAddress = 250,
            };
            // The tag "B@D#" has two bad characters and yields PDTagInvalidChar twice, so the
            // check reports once per character.
            Assert.Equal(new[]
            {
                EnumH1NetworkAccessPropertiesValidationResult.PDTagInvalidChar,
                EnumH1NetworkAccessPropertiesValidationResult.PDTagInvalidChar,
                EnumH1NetworkAccessPropertiesValidationResult.SlotTimeOutOfRange,
                EnumH1NetworkAccessPropertiesValidationResult.MaxResponseDelayOutOfRange,
                EnumH1NetworkAccessPropertiesValidationResult.FUNOutofRange,
                EnumH1NetworkAccessPropertiesValidationResult.LLPollTimeOutOfRange,
                EnumH1NetworkAccessPropertiesValidationResult.NodeAddressInvalid,
            }, Results(mobiLink.ValidateProperties(), r => ((TH1NetworkAccessPropertiesValidationResult)r).Result));

            // A 33-character tag fails on length. First unpolled node 240 passes alone, but 9
            // unpolled nodes from it gives NUNOutofRange.
            var tagAndNun = new TFFusbNetworkAccessProperties { PhysicalDeviceTag = new string('T', 33), FirstUnpolledNode = 240, NumUnpolledNodes = 9 };
            Assert.Equal(new[] { EnumH1NetworkAccessPropertiesValidationResult.PDTagLength, EnumH1NetworkAccessPropertiesValidationResult.NUNOutofRange },
                Results(tagAndNun.ValidateProperties(), r => ((TH1NetworkAccessPropertiesValidationResult)r).Result));
            // A default instance has an empty tag and reports only PDTagEmpty, so all other
            // defaults pass.
            Assert.Equal(new[] { EnumH1NetworkAccessPropertiesValidationResult.PDTagEmpty },
                Results(new TFFusbNetworkAccessProperties().ValidateProperties(), r => ((TH1NetworkAccessPropertiesValidationResult)r).Result));
        }

        [Fact]
        public void H1AssignPropertiesCheckNodeTagAndTimePublisher()
        {
            // Defaults give a clock sync interval of 1 and a primary time publisher of 0.
            var defaults = TH1AssignProperties.NewDefaultProperties(0x20, "PT-101");
            Assert.True(defaults.IsValid());
            Assert.Equal(1, defaults.APClockSyncInterval);
            Assert.Equal(0, defaults.PrimaryAPTimePublisher);
            Assert.True(TH1AssignProperties.NewProperties(0x20, "PT-101", 5, 0x10).IsValid());

            // Node 0x0F is rejected where 0x20 passes, with the same tag.
            Assert.False(TH1AssignProperties.NewDefaultProperties(0x0F, "PT-101").IsValid());
            // Empty, 33-character and whitespace-only tags are each rejected.
            Assert.False(TH1AssignProperties.NewDefaultProperties(0x20, "").IsValid());
            Assert.False(TH1AssignProperties.NewDefaultProperties(0x20, new string('T', 33)).IsValid());
            Assert.False(TH1AssignProperties.NewDefaultProperties(0x20, "   ").IsValid());
            // Time publisher 0xF8 is rejected where 0x10 passed.
            Assert.False(TH1AssignProperties.NewProperties(0x20, "PT-101", 5, 0xF8).IsValid());
        }

        [Fact]
        public void UploadFiltersAreValidatedBeforeTheyAreAdded()
        {
            Assert.Equal(UploadFilterValidationResult.Valid, new TUploadFilter(UploadFilterType.IPAddress, "10.1.2.3").ValidateFilter());
            // Three octets and a wildcard octet both count as malformed addresses.
            Assert.Equal(UploadFilterValidationResult.InvalidIPAddress, new TUploadFilter(UploadFilterType.IPAddress, "10.1.2").ValidateFilter());
            Assert.Equal(UploadFilterValidationResult.InvalidIPAddress, new TUploadFilter(UploadFilterType.IPAddress, "10.*.2.3").ValidateFilter());
            Assert.Equal(UploadFilterValidationResult.InvalidIPNull, new TUploadFilter(UploadFilterType.IPAddress, "0.0.0.0").ValidateFilter());
            Assert.Equal(UploadFilterValidationResult.InvalidIPMulticast, new TUploadFilter(UploadFilterType.IPAddress, "230.1.2.3").ValidateFilter());
            Assert.Equal(UploadFilterValidationResult.InvalidIPBroadcast, new TUploadFilter(UploadFilterType.IPAddress, "10.1.2.255").ValidateFilter());
            // Type LinkId is refused whatever its value.
            Assert.Equal(UploadFilterValidationResult.FilterTypeNotSupported, new TUploadFilter(UploadFilterType.LinkId, "1").ValidateFilter());

            var options = new TUploadOptions(UploadContent.All);
            options.AddFilter(new TUploadFilter(UploadFilterType.IPAddress, "10.1.2.3"));
            // AddFilter checks the filter first: a NodeAddress filter fails with InvalidArgument
            // and a null filter with InvalidPointer.
            Assert.Equal(TAPIError.InvalidArgument, Assert.Throws<TAPIException>(() => options.AddFilter(new TUploadFilter(UploadFilterType.NodeAddress, "5"))).Error);
            Assert.Equal(TAPIError.InvalidPointer, Assert.Throws<TAPIException>(() => options.AddFilter(null)).Error);
            // Neither failed add changed the list, so only the first filter is kept.
            Assert.Single(options.Filters);
        }
    }
}
