/*
 * Console demo that prints two bytes as hex, the distinct fruit names of a small table, an integer
 * attribute written to and read back from a new XML element, and the last Friday of the current
 * month.
 */
using System;
using System.Data;
using System.Xml;
using PELTANIX.Common.Extensions;

namespace Example
{
    internal static class Program
    {
        private static void Main()
        {
            Console.WriteLine("Hex: " + new byte[] { 0xCA, 0xFE }.ToHex());

            var table = new DataTable("Fruit");
            table.Columns.Add("Name", typeof(string));
            foreach (var name in new[] { "pear", "Apple", "apple", "pear" })
            {
                table.Rows.Add(name);
            }
            Console.Write("Distinct (ignoring case):");
            // Passing false ignores case, so the two "pear" rows and "Apple"/"apple" collapse into
            // two printed names.
            foreach (DataRow row in table.SelectDistinct("Name", null, null, false).Rows)
            {
                Console.Write(" " + row.GetStringValue("Name"));
            }
            Console.WriteLine();

            var document = new XmlDocument();
            var order = document.CreateChildNode("order");
            order.SetAttribute("count", 3);
            Console.WriteLine("Count attribute: " + order.GetAttribute("count", 0));

            Console.WriteLine("Last Friday of this month: " + DateTime.Today.Last(DayOfWeek.Friday).ToString("yyyy-MM-dd"));
        }
    }
}
