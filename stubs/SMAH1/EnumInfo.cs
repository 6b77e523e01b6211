// Stand-in for the maker's SMAH1 library (enum descriptions), written from its callers in this repo.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace SMAH1.Attributes
{
    /// <summary>Several description strings on one enum field, read back by index.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class DescriptionsAttribute : Attribute
    {
        public DescriptionsAttribute(params string[] descriptions)
        {
            Descriptions = descriptions ?? new string[0];
        }

        public string[] Descriptions { get; }
    }
}

namespace SMAH1
{
    public static class EnumInfoBase<T> where T : struct
    {
        /// <summary>The enum's values in declaration order.</summary>
        public static ReadOnlyCollection<T> GetFields()
        {
            return Array.AsReadOnly(typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
                .OrderBy(f => f.MetadataToken).Select(f => (T)f.GetValue(null)).ToArray());
        }

        /// <summary>
        /// The index-th string of the field's [Descriptions] ("" past its last one, as a field with
        /// no unit or no items leaves them out), else its [Description], else its name.
        /// </summary>
        public static string GetFieldDescription(T field, int index = 0)
        {
            string name = Enum.GetName(typeof(T), field);
            if (name == null) return field.ToString();
            FieldInfo fi = typeof(T).GetField(name);
            var many = fi.GetCustomAttribute<Attributes.DescriptionsAttribute>();
            if (many != null)
                return index >= 0 && index < many.Descriptions.Length ? many.Descriptions[index] ?? "" : "";
            var one = fi.GetCustomAttribute<DescriptionAttribute>();
            if (one != null && one.Description != null) return one.Description;
            return name;
        }

        public static string[] GetFieldsDescription()
        {
            return GetFields().Select(f => GetFieldDescription(f)).ToArray();
        }
    }
}
