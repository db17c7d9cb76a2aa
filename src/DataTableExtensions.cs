/*
 * Builds new tables and typed objects from DataTable contents. The SelectDistinct overloads
 * optionally filter the rows through a DataView, sort the rows by the target column, and keep one
 * row for each run of equal values. ConvertToObject and ConvertToObjectWithAdditionalData read
 * only the first row into a new T, matching public properties to columns by name. Each matched
 * value passes through SetPrimitiveTypePropertValue, which handles bool, Guid and enum specially
 * and sends everything else through ChangeTypeTo. IsCoreSystemType limits which property types are
 * filled at all.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace PELTANIX.Common.Extensions
{
    /// <summary>
    /// Class of DataTable Extensions
    /// </summary>
    public static class DataTableExtensions
    {
        /// <summary>
        /// Get distinct DataTable by particular target column
        /// </summary>
        /// <param name="dtSource">DataTable</param>
        /// <param name="strTargetCol">Target Column Name</param>
        /// <param name="strFilterExpression">Filter Values</param>
        /// <param name="strSortExpression">Sorting Expression</param>
        /// <returns>DataTable</returns>
        public static DataTable SelectDistinct(this DataTable dtSource, string strTargetCol, string strFilterExpression, string strSortExpression) { return SelectDistinct(dtSource, strTargetCol, strFilterExpression, strSortExpression, true); }

        /// <summary>
        /// Get distinct DataTable by particular target column
        /// </summary>
        /// <param name="dtSource">DataTable</param>
        /// <param name="strTargetCol">Target Column Name</param>
        /// <param name="strFilterExpression">Filter Values</param>
        /// <param name="strSortExpression">Sorting Expression</param>
        /// <param name="isTargetColCaseSensitive">Is Target Column Case Senstive</param>
        /// <returns>DataTable</returns>
        public static DataTable SelectDistinct(this DataTable dtSource, string strTargetCol, string strFilterExpression, string strSortExpression, Boolean isTargetColCaseSensitive)
        {
            DataTable dtFilteredTable = null;
            // A blank or whitespace-only filter skips the DataView, so the filter and sort
            // expressions only take effect together in this branch.
            if (strFilterExpression != null && strFilterExpression.Trim().Length > 0)
            {
                DataView dv = new DataView(dtSource);
                dv.RowFilter = strFilterExpression;  //list the filter creterea here 
                if (strSortExpression != null && strSortExpression.Trim().Length > 0)
                {
                    dv.Sort = strSortExpression;//mention the sort based on your requirement 
                }
                // ToTable returns a copy holding only the rows that pass RowFilter, with every
                // source column, so the column order still matches dtReturn.
                dtFilteredTable = dv.ToTable(dtSource.TableName);
            }
            else
            {
                // With no filter the source rows are read directly and strSortExpression is not
                // applied.
                dtFilteredTable = dtSource;
            }
            DataTable dtReturn = new DataTable(dtSource.TableName);

            // Only the name and data type of each column are copied, so the result starts empty
            // and keeps the source column order that ItemArray relies on below.
            foreach (DataColumn tColumn in dtSource.Columns)
            {
                dtReturn.Columns.Add(tColumn.ColumnName, tColumn.DataType);
            }
            Object lastValue = null;
            // Sorting by the target column puts equal values next to each other, so comparing each
            // row with the previous kept value is enough. For example, the sorted values A, A, B
            // keep the first and third rows.
            foreach (DataRow tRow in dtFilteredTable.Select(string.Empty, strTargetCol))
            {
                // The null check lets the first row through. After that, CompareValues with the
                // case flag decides whether this row starts a new run.
                if (lastValue == null || !lastValue.CompareValues(tRow[strTargetCol], isTargetColCaseSensitive))
                {
                    lastValue = tRow[strTargetCol];
                    // ItemArray copies the values in column order, which matches dtReturn because
                    // both take their columns from the same table.
                    dtReturn.Rows.Add(tRow.ItemArray);
                }
            }

            return dtReturn;
        }

        /// <summary>
        /// Get distinct DataTable by particular target column and return all columns in the datatable
        /// </summary>
        /// <param name="dtSource">DataTable</param>
        /// <param name="targetCol">Target Column Name</param>
        /// <param name="filterExpression">Filter Values</param>
        /// <param name="sortExpression">Sorting Expression</param>
        /// <param name="isTargetColCaseSensitive">Is Target Column Case Senstive</param>
        /// <returns>DataTable</returns>
        public static DataTable SelectDistinct(this DataTable dtSource, string targetCol, string filterExpression, string sortExpression, bool allCols, Boolean isTargetColCaseSensitive)
        {
            DataTable dtFilteredTable = null;
            if (filterExpression != null && filterExpression.Trim().Length > 0)
            {
                DataView dv = new DataView(dtSource);
                dv.RowFilter = filterExpression;  //list the filter creterea here 
                if (sortExpression != null && sortExpression.Trim().Length > 0)
                {
                    dv.Sort = sortExpression;//mention the sort based on your requirement 
                }
                dtFilteredTable = dv.ToTable(dtSource.TableName);
            }
            else
            {
                dtFilteredTable = dtSource;
            }
            DataTable dtReturn = new DataTable(dtSource.TableName);

            if (allCols)
            {
                foreach (DataColumn tColumn in dtSource.Columns)
                {
                    dtReturn.Columns.Add(tColumn.ColumnName, tColumn.DataType);
                }
            }
            else
            {
                // The DataColumnCollection indexer returns null for an unknown name, so a missing
                // targetCol fails here rather than in the sort.
                dtReturn.Columns.Add(dtSource.Columns[targetCol].ColumnName, dtSource.Columns[targetCol].DataType);
            }

            Object lastValue = null;
            foreach (DataRow tRow in dtFilteredTable.Select(string.Empty, targetCol))
            {
                if (lastValue == null || !lastValue.CompareValues(tRow[targetCol], isTargetColCaseSensitive))
                {
                    lastValue = tRow[targetCol];
                    if (allCols)
                    {
                        dtReturn.Rows.Add(tRow.ItemArray);
                    }
                    else
                    {
                        // In single-column mode each kept row carries only its target value.
                        dtReturn.Rows.Add(new object[] { tRow[targetCol] });
                    }
                }
            }

            return dtReturn;
        }

        /// <summary>
        /// Check if a table is not null and contains any rows
        /// </summary>
        /// <param name="dtSource">DataTable</param>
        /// <returns>true or false</returns>
        public static Boolean HasData(this DataTable dtSource)
        {
            try
            {
                // A null table and a table with zero rows both give false.
                if (dtSource != null && dtSource.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static T ConvertToObject<T>(this DataTable dtData)
        {
            PropertyInfo[] prop = null;

            // A null table gives default(T), which is null for reference types, instead of an
            // empty instance.
            if (dtData == null)
                return default(T);

            // Activator.CreateInstance<T> needs a public parameterless constructor. An empty table
            // still returns this instance, with all properties at their defaults.
            var result = Activator.CreateInstance<T>();


            if (dtData != null && HasData(dtData))
            {
                if (result != null)
                    prop = typeof(T).GetProperties();

                foreach (PropertyInfo pi in prop)
                {
                    // Properties whose type IsCoreSystemType rejects, such as float, byte or
                    // nested objects, are skipped even if a column has their name.
                    if (IsCoreSystemType(pi.PropertyType) && dtData.Columns.Contains(pi.Name))
                    {
                        object value;
                        try
                        {
                            // Only the first row is read, and any further rows are ignored.
                            value = dtData.Rows[0][pi.Name];
                        }
                        catch
                        {
                            throw new Exception(String.Format("Column Not Found With Property : {0}", pi.Name));
                        }

                        // Conversion failures inside this call are swallowed, so a mismatched
                        // column leaves the property at its default instead of stopping the rest.
                        SetPrimitiveTypePropertValue(pi, result, value);
                    }
                }
            }

            return result;
        }

        public static Tuple<T, Dictionary<string, string>> ConvertToObjectWithAdditionalData<T>(this DataTable dtData)
        {
            PropertyInfo[] prop = null;

            // A null table gives a default T with a null dictionary.
            if (dtData == null)
                return Tuple.Create<T, Dictionary<string, string>>(default(T), null);

            var result = Activator.CreateInstance<T>();


            if (dtData != null && HasData(dtData))
            {
                if (result != null)
                    prop = typeof(T).GetProperties();

                foreach (PropertyInfo pi in prop)
                {
                    if (IsCoreSystemType(pi.PropertyType) && dtData.Columns.Contains(pi.Name))
                    {
                        object value;
                        try
                        {
                            value = dtData.Rows[0][pi.Name];
                        }
                        catch
                        {
                            throw new Exception(String.Format("Column Not Found With Property : {0}", pi.Name));
                        }

                        SetPrimitiveTypePropertValue(pi, result, value);
                    }
                }

                try
                {
                    // Adding Extra Data
                    var extraData = new Dictionary<String, String>();
                    foreach (System.Data.DataColumn column in dtData.Columns)
                    {
                        // A column counts as extra when its name, upper-cased, matches no property
                        // name, even one whose type was skipped as non-core.
                        if (!prop.Exists(x => x.Name.ToUpper() == column.ColumnName.ToUpper()))
                        {
                            // DBNull cells are left out, so the dictionary holds only columns that
                            // have a value in the first row.
                            if (dtData.Rows[0][column.ColumnName] != System.DBNull.Value)
                            {
                                // Each key is prefixed with the type name. For a type Order and a
                                // column Notes, the key is "Order.Notes", and the value is the
                                // cell's ToString text.
                                extraData.Add(string.Format("{0}.{1}", typeof(T).Name, column.ColumnName), dtData.Rows[0][column.ColumnName].ToString());
                            }
                        }
                    }

                    // If anything in the extra-data pass throws, the empty catch falls through to
                    // the return below. The caller then gets the filled object with a null
                    // dictionary.
                    return Tuple.Create<T, Dictionary<string, string>>(result, extraData);
                }
                catch
                {

                }
            }

            // An empty table also reaches this point, giving a default-filled instance and a null
            // dictionary.
            return Tuple.Create<T, Dictionary<string, string>>(result, null);
        }

        internal static bool IsCoreSystemType(Type type)
        {
            // Nullable value types are listed next to their plain forms, and any enum or nullable
            // enum is accepted, so all of these types get their property filled.
            return (type == typeof(string) ||
                    type == typeof(short) || type == typeof(short?) ||
                    type == typeof(int) || type == typeof(int?) ||
                    type == typeof(long) || type == typeof(long?) ||
                    type == typeof(decimal) || type == typeof(decimal?) ||
                    type == typeof(double) || type == typeof(double?) ||
                    type == typeof(DateTime) || type == typeof(DateTime?) ||
                    type == typeof(Guid) || type == typeof(Guid?) ||
                    type == typeof(bool) || type == typeof(bool?) ||
                    type.IsEnum || IsNullableEnum(type));

        }

        /// <summary>
        /// Any exception is swallowed, so a failed conversion leaves the property unchanged. Plain
        /// bool is true only for the text "1" or "true" in any case; "yes" gives false.
        /// </summary>
        internal static void SetPrimitiveTypePropertValue(PropertyInfo pi, object instance, object value)
        {
            try
            {

                if (pi.PropertyType == typeof(bool))
                {
                    var data = value.ToString();
                    pi.SetValue(instance, (data == "1" || data.ToLower() == "true"), null);
                }
                else if (pi.PropertyType == typeof(Guid))
                {
                    pi.SetValue(instance, Guid.Parse(value.ToString()), null);
                }
                else if (IsNullableEnum(pi.PropertyType))
                {
                    // The nullable enum is built from its underlying enum type. Enum.ToObject
                    // accepts integral values, so a string or DBNull cell throws and is swallowed.
                    var data = Enum.ToObject(Nullable.GetUnderlyingType(pi.PropertyType), value);
                    pi.SetValue(instance, data, null);
                }
                else if (pi.PropertyType.IsEnum)
                {
                    var enumValue = Enum.ToObject(pi.PropertyType, value);
                    pi.SetValue(instance, enumValue, null);
                }
                else if (value != null)
                {
                    // A null value skips the setter. DBNull is not null and reaches ChangeTypeTo,
                    // where a cast to a numeric or date type throws and is swallowed, so the
                    // property keeps its default.
                    pi.SetValue(instance, value.ChangeTypeTo(pi.PropertyType), null);
                }
            }
            catch
            {
            }
        }

        internal static bool IsNullableEnum(Type type)
        {
            Type u = Nullable.GetUnderlyingType(type);
            // GetUnderlyingType returns null for any type that is not Nullable<>, so plain enums
            // give false here.
            return (u != null) && u.IsEnum;
        }

        public static object ChangeTypeTo<T>(this object value)
        {
            // The result is boxed as object, so callers still have to cast it to T.
            return value.ChangeTypeTo(typeof(T));
        }

        public static object ChangeTypeTo(this object value, Type conversionType)
        {
            if (conversionType == null)
            {
                throw new ArgumentNullException("conversionType");
            }
            // For Nullable<> a null value returns null straight away. Any other value is converted
            // to the underlying type, which SetValue accepts for the nullable property. For
            // example, "12" into int? becomes 12.
            if (conversionType.IsGenericType &&
                conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null)
                {
                    return null;
                }

                var nullableConverter = new System.ComponentModel.NullableConverter(conversionType);
                conversionType = nullableConverter.UnderlyingType;
            }
            else
            {
                // Guid has no IConvertible conversion from string, so the non-nullable Guid case
                // is parsed from the text instead.
                if (conversionType == typeof(Guid))
                {
                    return new Guid(value.ToString());
                }
            }

            // Convert.ChangeType throws InvalidCastException or FormatException when the value
            // cannot become the target type, for example "abc" into int.
            return Convert.ChangeType(value, conversionType);
        }
    }
}
