/*
 * Converts enum values to and from display text taken from each member's DescriptionAttribute, and
 * falls back to the member name when there is none. ConvertTo turns an enum into its description
 * through GetEnumDescription. ConvertFrom maps a description or member name back to a value
 * through GetEnumValue, using the enum type stored at construction. The standard values list
 * offers every member of that type.
 */
namespace com.peldenia.PC.Util.ComponentModel {
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;

    public class EnumValueConverter : EnumConverter {
        /// <summary>
        /// The enum type given to the constructor; GetEnumValue and GetStandardValues read it, so
        /// it must be an enum type.
        /// </summary>
        protected Type _enumType;

        public static string GetEnumDescription(Enum value) {
            // A value that is not a single named member has no field and shows as its own text.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi == null)
                return value.ToString();

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            return (attributes.Length > 0) ? attributes[0].Description : value.ToString();
        }
        /// <summary>
        /// The name must be a public field of the type, since the field lookup result is used
        /// directly; a member without a description returns the name unchanged.
        /// </summary>
        public static string GetEnumDescription(Type value, string name) {
            FieldInfo fi = value.GetField(name);

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            return (attributes.Length > 0) ? attributes[0].Description : name;
        }
        /// <summary>
        /// Scans public fields in reflection order and returns the first whose description or name
        /// equals the text exactly, case included. For a member Red marked Description("Bright
        /// red"), both "Bright red" and "Red" give Red; text that matches nothing comes back as the
        /// same string, not as an enum.
        /// </summary>
        public static object GetEnumValue(Type value, string description) {
            FieldInfo[] fis = value.GetFields();
            foreach (FieldInfo fi in fis) {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length > 0) {
                    if (attributes[0].Description == description) {
                        // The argument is ignored for static fields, which enum members are, so
                        // this reads the member's value.
                        return fi.GetValue(fi.Name);
                    }
                }
                if (fi.Name == description) {
                    return fi.GetValue(fi.Name);
                }
            }
            return description;
        }

        public EnumValueConverter(Type type)
            : base(type.GetType()) {
            _enumType = type;
        }

        public override object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture,
                                         object value,
                                         Type destinationType) {
            if ((value is Enum) && (destinationType == typeof(string))) {
                return GetEnumDescription((Enum)value);
            } else if ((value is string) && (destinationType == typeof(string))) {
                return value;
            } else
                return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// A string matching nothing is returned as that string; an enum input comes back as its
        /// description text rather than a value.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
                                           object value) {
            if (value is string) {
                return GetEnumValue(_enumType, (string)value);
            } else if ((value is Enum)) {
                return GetEnumDescription((Enum)value);
            } else
                return base.ConvertFrom(context, culture, value);
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            return new TypeConverter.StandardValuesCollection(Enum.GetValues(_enumType));
        }
    }
}
