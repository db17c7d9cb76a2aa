/*
 * Tests the DataTable extensions: SelectDistinct deduplication, HasData, mapping the first row
 * onto an Order with ConvertToObject and ConvertToObjectWithAdditionalData, and ChangeTypeTo.
 * Names supplies five rows whose names repeat exactly and by case only. OneRow builds a one-row
 * table from alternating column names and values, so each column's type follows its value.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace PELTANIX.Common.Extensions.Tests
{
    public class DataTableExtensionsTests
    {
        public enum Colour { Red, Green, Blue }

        public class Order
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public bool Paid { get; set; }
            public Guid Key { get; set; }
            public Colour Colour { get; set; }
            public Colour? Shade { get; set; }
            public long Total { get; set; }
        }

        /// <summary>
        /// Rows numbered 1 to 5 in N, named b, A, a, b, c.
        /// </summary>
        private static DataTable Names()
        {
            var table = new DataTable();
            table.Columns.Add("N", typeof(int));
            table.Columns.Add("Name", typeof(string));
            var n = 1;
            foreach (var name in new[] { "b", "A", "a", "b", "c" })
            {
                table.Rows.Add(n++, name);
            }
            return table;
        }

        /// <summary>
        /// Reads the Name column of every row in table order.
        /// </summary>
        private static string[] Column(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToArray();
        }

        /// <summary>
        /// Arguments alternate name and value; for example ("Id", 7, "Name", "x") gives an int
        /// column Id and a string column Name, holding one row with 7 and "x".
        /// </summary>
        private static DataTable OneRow(params object[] columnsAndValues)
        {
            var table = new DataTable();
            for (var i = 0; i < columnsAndValues.Length; i += 2)
            {
                table.Columns.Add((string)columnsAndValues[i], columnsAndValues[i + 1].GetType());
            }
            table.Rows.Add(Enumerable.Range(0, columnsAndValues.Length / 2).Select(i => columnsAndValues[2 * i + 1]).ToArray());
            return table;
        }

        [Fact]
        public void SelectDistinctKeepsOneRowPerValue()
        {
            var result = Names().SelectDistinct("Name", null, null);

            // Case counts by default: A and a both survive and the two b rows collapse, giving
            // four rows. The result is sorted ordinally because row order is not asserted, and
            // both columns remain.
            Assert.Equal(new[] { "A", "a", "b", "c" }, Column(result).OrderBy(s => s, StringComparer.Ordinal));
            Assert.Equal(2, result.Columns.Count);
        }

        [Fact]
        public void SelectDistinctIgnoresCaseFiltersAndKeepsOnlyTheTargetColumn()
        {
            var ignoringCase = Names().SelectDistinct("Name", null, null, false);
            // Ignoring case leaves three rows; lowering them keeps the check the same whether A or
            // a was kept.
            Assert.Equal(new[] { "a", "b", "c" }, Column(ignoringCase).Select(s => s.ToLower()));

            // N > 1 drops the first b (N=1), but the b at N=4 remains, so A, a, b, c all come
            // back, with only the Name column.
            var filtered = Names().SelectDistinct("Name", "N > 1", "N DESC", false, true);
            Assert.Single(filtered.Columns);
            Assert.Equal(new[] { "A", "a", "b", "c" }, Column(filtered).OrderBy(s => s, StringComparer.Ordinal));

            // N < 3 keeps only b (N=1) and A (N=2); both columns remain and the rows come back as
            // A, then b.
            var allColumns = Names().SelectDistinct("Name", "N < 3", null, true, true);
            Assert.Equal(2, allColumns.Columns.Count);
            Assert.Equal(new[] { "A", "b" }, Column(allColumns));
        }

        [Fact]
        public void HasDataNeedsRows()
        {
            Assert.True(Names().HasData());
            Assert.False(new DataTable().HasData());
            // A null table is accepted and reports no data rather than throwing.
            Assert.False(((DataTable)null).HasData());
        }

        [Fact]
        public void ConvertToObjectMapsTheFirstRow()
        {
            var key = Guid.NewGuid();
            // Values arrive in other types: the text "true", the Guid as text, int 2 and int 1 for
            // the enums (Blue and Green by position), and int 5 for the long Total.
            var order = OneRow("Id", 7, "Name", "x", "Paid", "true", "Key", key.ToString(), "Colour", 2, "Shade", 1, "Total", 5).ConvertToObject<Order>();

            Assert.Equal(7, order.Id);
            Assert.Equal("x", order.Name);
            Assert.True(order.Paid);
            Assert.Equal(key, order.Key);
            Assert.Equal(Colour.Blue, order.Colour);
            Assert.Equal(Colour.Green, order.Shade);
            Assert.Equal(5L, order.Total);
        }

        [Fact]
        public void ConvertToObjectFallsBackToDefaults()
        {
            Assert.Null(((DataTable)null).ConvertToObject<Order>());
            // Clone copies the schema but no rows, so with no first row Id stays 0 on the returned
            // object.
            Assert.Equal(0, OneRow("Id", 7).Clone().ConvertToObject<Order>().Id);

            // Values that cannot convert leave defaults: "yes" is not a boolean, the enum name
            // "Green" as text does not fill Shade, and "x" is not an int.
            var order = OneRow("Paid", "yes", "Shade", "Green", "Id", "x").ConvertToObject<Order>();
            Assert.False(order.Paid);
            Assert.Null(order.Shade);
            Assert.Equal(0, order.Id);
        }

        [Fact]
        public void ConvertToObjectWithAdditionalDataReturnsUnmappedColumns()
        {
            var table = OneRow("Id", 7, "Name", "x", "Notes", "hello", "Extra", "");
            // Extra is set to DBNull so the test can show that null cells are left out of the
            // additional data.
            table.Rows[0]["Extra"] = DBNull.Value;

            var result = table.ConvertToObjectWithAdditionalData<Order>();

            Assert.Equal(7, result.Item1.Id);
            Assert.Equal("x", result.Item1.Name);
            // Unmapped columns are keyed as type name, a dot and the column name; only Notes
            // appears because Extra is DBNull.
            Assert.Equal("hello", result.Item2.Single(p => p.Key == "Order.Notes").Value);
            Assert.Single(result.Item2);
            // With no rows, the additional-data part is null rather than empty.
            Assert.Null(table.Clone().ConvertToObjectWithAdditionalData<Order>().Item2);
        }

        [Fact]
        public void ChangeTypeToConvertsNullableAndGuid()
        {
            var key = Guid.NewGuid();
            Assert.Equal(5, "5".ChangeTypeTo<int?>());
            Assert.Null(((object)null).ChangeTypeTo(typeof(int?)));
            Assert.Equal(key, key.ToString().ChangeTypeTo(typeof(Guid)));
        }

        [Fact]
        public void ChangeTypeToWidensInt32ToInt64AndRefusesANullType()
        {
            // The boxed int is widened to long, so Assert.Equal sees the same type and value as
            // 5L.
            Assert.Equal(5L, 5.ChangeTypeTo(typeof(long)));
            Assert.Throws<ArgumentNullException>(() => 5.ChangeTypeTo(null));
        }
    }
}
