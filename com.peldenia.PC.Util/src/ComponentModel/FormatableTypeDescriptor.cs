/*
 * Makes a type's property descriptions, display names, categories and enum value texts act as
 * String.Format templates, filled from FormatArgs that a subclass supplies. GetProperties wraps
 * each descriptor from the base class in a FormatablePropertyDescriptor, which formats its texts
 * on each read and passes value access through unchanged. When a wrapped property has an enum
 * converter, that converter is wrapped too. Enum values then display formatted, and typed text is
 * turned back into a template by ReverseFormat before the inner converter parses it.
 * DisallowedPropertyValues can remove values from the dropdown list.
 */
namespace com.peldenia.PC.Util.ComponentModel {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;

    public abstract class FormatableTypeDescriptor : ReflectiveTypeDescriptor {
        /// <summary>
        /// Keyed by property name. Any key, even one mapped to null, turns the standard values list
        /// on for that property; a non-null list removes its values, compared with Equals, from
        /// that list.
        /// </summary>
        protected Dictionary<String, IList<Object>> DisallowedPropertyValues = new Dictionary<String, IList<Object>>();
        /// <summary>
        /// Read on every formatted text, so a change shows the next time a name, description,
        /// category or enum text is requested.
        /// </summary>
        protected abstract Object[] FormatArgs { get; }
        /// <summary>
        /// Turns display text back into a template by replacing each occurrence of each argument's
        /// text with its placeholder, in argument order. With args {"Pump", 3}, "Pump 3 speed"
        /// becomes "{0} {1} speed".
        /// </summary>
        public static String ReverseFormat(String formatted, Object[] args) {
            for (int i = 0; i < args.Length; i++) {
                String unformatted = Convert.ToString(args[i]);
                formatted = formatted.Replace(unformatted, "{" + i + "}");
            }
            return formatted;
        }

        private class FormatablePropertyDescriptor : PropertyDescriptor {
            private FormatableTypeDescriptor _typeDescriptor;
            private PropertyDescriptor _parent;
            public FormatablePropertyDescriptor(FormatableTypeDescriptor typeDescriptor, PropertyDescriptor parent)
                : base(parent) {
                _typeDescriptor = typeDescriptor;
                _parent = parent;
            }

            /// <summary>
            /// These texts are templates: a brace that is not a valid placeholder, or an index past
            /// the end of FormatArgs, makes String.Format throw FormatException.
            /// </summary>
            public override string Description { get { return String.Format(base.Description, _typeDescriptor.FormatArgs); } }
            public override string DisplayName { get { return String.Format(base.DisplayName, _typeDescriptor.FormatArgs); } }
            public override string Category { get { return String.Format(base.Category, _typeDescriptor.FormatArgs); } }
            /// <summary>
            /// A new wrapper is built on each read, and only converters deriving from EnumConverter
            /// are wrapped; any other converter is returned as it is.
            /// </summary>
            public override TypeConverter Converter {
                get {
                    var converter = _parent.Converter;
                    if (converter is EnumConverter) {
                        return new FormatableEnumConverter(ComponentType, _typeDescriptor, (EnumConverter)converter);
                    }
                    return _parent.Converter;
                }
            }
            public override bool CanResetValue(object component) { return _parent.CanResetValue(component); }
            public override Type ComponentType { get { return _parent.ComponentType; } }
            public override object GetValue(object component) { return _parent.GetValue(component); }
            public override bool IsReadOnly { get { return _parent.IsReadOnly; } }
            public override Type PropertyType { get { return _parent.PropertyType; } }
            public override void ResetValue(object component) { _parent.ResetValue(component); }
            public override void SetValue(object component, object value) { _parent.SetValue(component, value); }
            public override bool ShouldSerializeValue(object component) { return _parent.ShouldSerializeValue(component); }
        }

        private class FormatableEnumConverter : EnumConverter {
            private Type _type;
            private EnumConverter _parent;
            private FormatableTypeDescriptor _typeDescriptor;
            public FormatableEnumConverter(Type type, FormatableTypeDescriptor typeDescriptor, EnumConverter parent) : base(type) {
                _type = type; _typeDescriptor = typeDescriptor; _parent = parent;
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
                return _parent.CanConvertFrom(context, sourceType);
            }
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                return _parent.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
                if (value is Enum && destinationType == typeof(String)) {
                    // The wrapped converter gives the display string: the description for
                    // EnumValueConverter, the member name for a plain EnumConverter.
                    return String.Format((String)_parent.ConvertTo(context, culture, value, destinationType), _typeDescriptor.FormatArgs);
                } else if (value is String && destinationType == typeof(string)) {
                    return value;
                }
                return _parent.ConvertTo(context, culture, value, destinationType);
            }
            /// <summary>
            /// With FormatArgs {"Pump"} and an inner EnumValueConverter whose member has the
            /// description "{0} running", the text "Pump running" becomes "{0} running" and then
            /// matches that member.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
                if (value is String) {
                    return _parent.ConvertFrom(context, culture, ReverseFormat((String)value, _typeDescriptor.FormatArgs));
                } else if (value is Enum) {
                    // Expects the inner converter to return a string for an enum input, as
                    // EnumValueConverter does with the description; that string is then formatted.
                    return String.Format((String)_parent.ConvertFrom(context, culture, value), _typeDescriptor.FormatArgs);
                }
                return _parent.ConvertFrom(context, culture, value);
            }
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                // The context and its PropertyDescriptor must be non-null, since the property name
                // is the lookup key.
                if (_typeDescriptor.DisallowedPropertyValues.ContainsKey(context.PropertyDescriptor.Name))
                    return true;
                return _parent.GetStandardValuesSupported(context);
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                var retVal = _parent.GetStandardValues(context);
                if (_typeDescriptor.DisallowedPropertyValues.ContainsKey(context.PropertyDescriptor.Name)) {
                    // A null list for the property keeps every value; otherwise the values in the
                    // list are left out. The inner converter's order is kept.
                    var subset = retVal.Cast<Object>()
                        .Where(value => _typeDescriptor.DisallowedPropertyValues[context.PropertyDescriptor.Name] == null
                            || !_typeDescriptor.DisallowedPropertyValues[context.PropertyDescriptor.Name].Contains(value))
                        .ToArray();
                    return new TypeConverter.StandardValuesCollection(subset);
                }
                return _parent.GetStandardValues(context);
            }
        }

        protected FormatableTypeDescriptor() {
        }

        public override PropertyDescriptorCollection GetProperties() {
            return ModifyProperties(base.GetProperties());
        }
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
            return ModifyProperties(base.GetProperties(attributes));
        }
        /// <summary>
        /// Wraps every descriptor, in order, into a new collection on each call, so nothing is
        /// cached between calls.
        /// </summary>
        private PropertyDescriptorCollection ModifyProperties(PropertyDescriptorCollection properties) {
            var result = new PropertyDescriptor[properties.Count];
            for (int i = 0; i < properties.Count; i++)
                result[i] = new FormatablePropertyDescriptor(this, properties[i]);

            return new PropertyDescriptorCollection(result);
        }
    }
}
