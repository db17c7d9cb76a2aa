/*
 * Tests DictionaryExtensions on the Order type from the DataTable tests. Keys match properties
 * without regard to case, the unknown key is skipped, and ChangeTypeTo handles nullable targets,
 * null input, int-to-long widening and a null target type.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    public class DictionaryExtensionsTests
    {
        [Fact]
        public void ConvertToObjectMatchesKeysIgnoringCase()
        {
            var key = Guid.NewGuid();
            var data = new Dictionary<string, object>
            {
                { "id", 7 }, { "NAME", "x" }, { "paid", "true" }, { "key", key.ToString() },
                { "colour", "2" }, { "shade", 1 }, { "total", 5 }, { "unknown", 1 }
            };

            var order = DictionaryExtensions.ConvertToObject<DataTableExtensionsTests.Order>(data);

            Assert.Equal(7, order.Id);
            Assert.Equal("x", order.Name);
            Assert.True(order.Paid);
            Assert.Equal(key, order.Key);
            Assert.Equal(DataTableExtensionsTests.Colour.Blue, order.Colour);
            // Unlike the DataTable path, int 1 for the nullable enum Shade leaves it null, while
            // the string "2" does set Colour to Blue.
            Assert.Null(order.Shade);
            Assert.Equal(5L, order.Total);
        }

        [Fact]
        public void ChangeTypeToConvertsAndWidensInt32ToInt64()
        {
            Assert.Equal(5, DictionaryExtensions.ChangeTypeTo("5", typeof(int?)));
            Assert.Null(DictionaryExtensions.ChangeTypeTo(null, typeof(int?)));
            Assert.Equal(5L, DictionaryExtensions.ChangeTypeTo(5, typeof(long)));
            Assert.Throws<ArgumentNullException>(() => DictionaryExtensions.ChangeTypeTo(5, null));
        }
    }
}
