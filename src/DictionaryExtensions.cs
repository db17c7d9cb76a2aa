/*
 * Fills a new T from a string-keyed dictionary of values. For each public property of an allowed
 * type, ConvertToObject finds the first key that matches the property name ignoring case. That
 * value is then set through SetPrimitiveTypePropertValue and ChangeTypeTo. These follow the same
 * pattern as the DataTable helpers, except for the bool, enum and nullable-enum handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PELTANIX.Common.Extensions
{
    /// <summary>
    /// Class of Dictionary extensions
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Convert a Dictionary<string, object> To object
        /// </summary>
        /// <typeparam name="T">Object Type</typeparam>
        /// <param name="data">Target Data</param>
        /// <returns>Converted object data</returns>
        public static T ConvertToObject<T>(Dictionary<string, object> data)
        {
            PropertyInfo[] prop = null;

            var result = Activator.CreateInstance<T>();

            // Any() throws on a null dictionary. An empty dictionary returns an instance left at
            // its defaults.
            if (data.Any())
            {
                if (result != null)
                    prop = typeof(T).GetProperties();

                foreach (PropertyInfo pi in prop)
                {

                    if (IsCoreSystemType(pi.PropertyType))
                    {
                        // Keys are compared after ToUpper, so "customerid" fills CustomerId. If
                        // several keys differ only in case, the first one enumerated wins.
                        var pair = data.Where(x => x.Key.ToUpper() == pi.Name.ToUpper()).FirstOrDefault();
                        // A Dictionary never holds a null key, so any pair found differs from the
                        // default pair, and only an absent key is skipped.
                        if (!pair.Equals(default(KeyValuePair<string, object>)))
                        {
                            SetPrimitiveTypePropertValue(pi, result, pair.Value);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Nullable enums are not listed here, so nullable-enum properties are never set by this
        /// class.
        /// </summary>
        internal static bool IsCoreSystemType(Type type)
        {
            return (type == typeof(string) ||
                    type == typeof(short) || type == typeof(short?) ||
                    type == typeof(int) || type == typeof(int?) ||
                    type == typeof(long) || type == typeof(long?) ||
                    type == typeof(decimal) || type == typeof(decimal?) ||
                    type == typeof(double) || type == typeof(double?) ||
                    type == typeof(DateTime) || type == typeof(DateTime?) ||
                    type == typeof(Guid) || type == typeof(Guid?) ||
                    type == typeof(bool) || type == typeof(bool?) ||
                    type.IsEnum);

        }

        internal static void SetPrimitiveTypePropertValue(PropertyInfo pi, object instance, object value)
        {
            try
            {

                if (pi.PropertyType == typeof(bool))
                {
                    var data = value.ToString();
                    // "true,false" is accepted as true, in addition to "1" and "true" in any case.
                    pi.SetValue(instance, (data == "1" || data.ToLower() == "true" || data.ToLower() == "true,false"), null);
                }
                else if (pi.PropertyType == typeof(Guid))
                {
                    pi.SetValue(instance, Guid.Parse(value.ToString()), null);
                }
                else if (pi.PropertyType.IsEnum)
                {
                    // Convert.ToInt32 comes first, so a numeric string such as "2" gives the enum
                    // member with value 2. Non-numeric text throws and is swallowed.
                    var data = Enum.ToObject(pi.PropertyType, Convert.ToInt32(value));
                    pi.SetValue(instance, data, null);
                }
                else if (value != null)
                {
                    // Any remaining type, including nullable bool and nullable Guid, goes through
                    // ChangeTypeTo, and a failure leaves the property unchanged.
                    pi.SetValue(instance, ChangeTypeTo(value, pi.PropertyType), null);
                }
            }
            catch
            {
            }
        }

        public static object ChangeTypeTo(object value, Type conversionType)
        {
            if (conversionType == null)
            {
                throw new ArgumentNullException("conversionType");
            }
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
                if (conversionType == typeof(Guid))
                {
                    return new Guid(value.ToString());
                }
            }

            return Convert.ChangeType(value, conversionType);
        }
    }
}
