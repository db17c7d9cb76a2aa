using System;
using System.Data;

namespace PELTANIX.Common.Extensions
{
    /// <summary>
    /// Class of DataRow extensions
    /// </summary>
    public static class DataRowExtensions
    {
        /// <summary>
        /// Get String Value from Data Row
        /// </summary>
        /// <param name="row">DataRow</param>
        /// <param name="columnName">Column Name</param>
        /// <returns>String Value</returns>
        [Obsolete("Instead you should call : datarow['columnName'].ToString()", false)]
        public static string GetText(this DataRow row, string columnName)
        {
            // A DBNull value returns an empty string before any cast is tried.
            if (row.IsNull(columnName))
            {
                return string.Empty;
            }
            // A non-null value that is not already a string also gives an empty string, because
            // the "as" cast yields null and is not converted.
            return row[columnName] as string ?? string.Empty;
        }

        /// <summary>
        /// Get Boolean Value From DataRow
        /// By Default it returns False, true value will be returned only if there is a valid boolean mapped column
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <returns>Boolean Value, By Default it false</returns>
        public static bool GetBooleanValue(this DataRow input, string columnName)
        {
            return GetBooleanValue(input, columnName, false);
        }

        /// <summary>
        /// Get Boolean Value
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="nullValue">Return Value If Column Is Null</param>
        /// <returns>Boolean</returns>
        public static bool GetBooleanValue(this DataRow input, string columnName, bool nullValue)
        {
            // The runtime type must be exactly bool; a bit stored as an int or a "true" string
            // falls back to nullValue instead of being converted.
            return (!input.IsNull(columnName) && input[columnName].GetType().ToString() == typeof(bool).ToString()) ? Convert.ToBoolean(input[columnName]) : nullValue;
        }

        /// <summary>
        /// Get Byte Value From DataRow
        /// By Default it returns 0, value will be returned only if there is a valid byte mapped column
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <returns>Byte Value, By Default it 0</returns>
        public static byte GetByteValue(this DataRow input, string columnName)
        {
            return GetByteValue(input, columnName, 0);
        }

        /// <summary>
        /// Get Byte Value
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="nullValue">Return Value If Column Is Null</param>
        /// <returns>Byte</returns>
        public static byte GetByteValue(this DataRow input, string columnName, byte nullValue)
        {
            // Only a value whose runtime type is exactly byte is read; a column typed as Int16 or
            // Int32 holding 5 returns nullValue, not 5.
            return (!input.IsNull(columnName) && input[columnName].GetType().ToString() == typeof(byte).ToString()) ? Convert.ToByte(input[columnName]) : nullValue;
        }

        /// <summary>
        /// Get DateTime Value From DataRow
        /// By Default it returns DateTime.MinValue, value will be returned only if there is a valid DateTime mapped column
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <returns>DateTime Value, By Default it DateTime.MinValue</returns>
        public static DateTime GetDateTimeValue(this DataRow input, string columnName)
        {
            return GetDateTimeValue(input, columnName, DateTime.MinValue);
        }

        /// <summary>
        /// Get DateTime Value
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="nullValue">Return Value If Column Is Null</param>
        /// <returns>DateTime</returns>
        public static DateTime GetDateTimeValue(this DataRow input, string columnName, DateTime nullValue)
        {
            // A string column holding a date is not parsed; it returns nullValue, which is
            // DateTime.MinValue for the short overload.
            return (!input.IsNull(columnName) && input[columnName].GetType().ToString() == typeof(DateTime).ToString()) ? Convert.ToDateTime(input[columnName]) : nullValue;
        }

        /// <summary>
        /// Get Decimal Value From DataRow
        /// By Default it returns 0, value will be returned only if there is a valid decimal mapped column
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <returns>Decimal Value, By Default it 0</returns>
        public static decimal GetDecimalValue(this DataRow input, string columnName)
        {
            return GetDecimalValue(input, columnName, decimal.Zero);
        }

        /// <summary>
        /// Get Decimal Value
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="nullValue">Return Value If Column Is Null</param>
        /// <returns>Decimal</returns>
        public static decimal GetDecimalValue(this DataRow input, string columnName, decimal nullValue)
        {
            // A double or Int32 column returns nullValue; the type check has no numeric widening.
            return (!input.IsNull(columnName) && input[columnName].GetType().ToString() == typeof(decimal).ToString()) ? Convert.ToDecimal(input[columnName]) : nullValue;
        }

        /// <summary>
        /// Get Int32 Value From DataRow
        /// By Default it returns 0, value will be returned only if there is a valid Int32 mapped column
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <returns>Int32 Value, By Default it 0</returns>
        public static Int32 GetInt32Value(this DataRow input, string columnName)
        {
            return GetInt32Value(input, columnName, 0);
        }

        /// <summary>
        /// Get Int32 Value
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="nullValue">Return Value If Column Is Null</param>
        /// <returns>Int32</returns>
        public static Int32 GetInt32Value(this DataRow input, string columnName, int nullValue)
        {
            // An Int64 or Int16 column returns nullValue even when its value fits in an Int32.
            return (!input.IsNull(columnName) && input[columnName].GetType().ToString() == typeof(Int32).ToString()) ? Convert.ToInt32(input[columnName]) : nullValue;
        }

        /// <summary>
        /// Get Int64 Value From DataRow
        /// By Default it returns 0, value will be returned only if there is a valid Int64 mapped column
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <returns>Int64 Value, By Default 0</returns>
        public static Int64 GetInt64Value(this DataRow input, string columnName)
        {
            return GetInt64Value(input, columnName, 0);
        }

        /// <summary>
        /// Get Int64 Value
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="nullValue">Return Value If Column Is Null</param>
        /// <returns>Int64</returns>
        public static Int64 GetInt64Value(this DataRow input, string columnName, long nullValue)
        {
            // An Int32 column returns nullValue here; only a runtime type of exactly Int64 is
            // read.
            return (!input.IsNull(columnName) && input[columnName].GetType().ToString() == typeof(Int64).ToString()) ? Convert.ToInt64(input[columnName]) : nullValue;
        }

        /// <summary>
        /// Get Int16 Value From DataRow
        /// By Default it returns 0, value will be returned only if there is a valid Int16 mapped column
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <returns>Int16 Value, By Default it 0</returns>
        public static Int16 GetInt16Value(this DataRow input, string columnName)
        {
            return GetInt16Value(input, columnName, 0);
        }

        /// <summary>
        /// Get Int16 Value
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="nullValue">Return Value If Column Is Null</param>
        /// <returns>Int16</returns>
        public static Int16 GetInt16Value(this DataRow input, string columnName, short nullValue)
        {
            // Only values whose runtime type is exactly Int16 are read; other integer widths give
            // nullValue.
            return (!input.IsNull(columnName) && input[columnName].GetType().ToString() == typeof(Int16).ToString()) ? Convert.ToInt16(input[columnName]) : nullValue;
        }

        /// <summary>
        /// Get String Value From DataRow
        /// By Default it returns String.Empty, value will be returned only if there is a valid string mapped column
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <returns>String Value, By Default it string.Empty</returns>
        public static string GetStringValue(this DataRow input, string columnName)
        {
            return GetStringValue(input, columnName, string.Empty);
        }

        /// <summary>
        /// Get String Value
        /// </summary>
        /// <param name="input">Data Row</param>
        /// <param name="columnName">Column Name</param>
        /// <param name="nullValue">Return Value If Column Is Null</param>
        /// <returns>String</returns>
        public static string GetStringValue(this DataRow input, string columnName, string nullValue)
        {
            // A non-string column such as an int gives nullValue rather than its ToString() text.
            return (!input.IsNull(columnName) && input[columnName].GetType().ToString() == typeof(string).ToString()) ? Convert.ToString(input[columnName]) : nullValue;
        }
    }
}
