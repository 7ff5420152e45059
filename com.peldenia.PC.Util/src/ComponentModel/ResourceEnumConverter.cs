/*
 * Localizes enum values through the resources of type R. ConvertTo builds a key from the enum type
 * name and the value, such as "Color_Red" for Color.Red. It returns the resource string for the
 * culture, or the key itself if there is none. ConvertFrom reverses this with a per-culture table
 * built from ConvertTo's own output for every standard value. Text not in the table goes to the
 * base parser.
 */
namespace com.peldenia.PC.Util.ComponentModel {
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Resources;

	public class ResourceEnumConverter<R> : EnumConverter {
		private Dictionary<CultureInfo, Dictionary<string, object>> _lookupTables;
		private static ResourceManager _resourceManager = new ResourceManager(typeof(R));

		public ResourceEnumConverter(Type type)
			: base(type) {
			_lookupTables = new Dictionary<CultureInfo, Dictionary<string, object>>();
			_resourceManager = new ResourceManager(typeof(R));
		}

		/// <summary>
		/// Built once per culture and cached on this instance; a null culture means the current
		/// culture. Two values giving the same text make Add throw ArgumentException.
		/// </summary>
		private Dictionary<string, object> GetLookupTable(CultureInfo culture) {
			Dictionary<string, object> result = null;
			if (culture == null) culture = CultureInfo.CurrentCulture;

			if (!_lookupTables.TryGetValue(culture, out result)) {

				result = new Dictionary<string, object>();
				foreach (object value in base.GetStandardValues()) {
					string key = ConvertToString(null, culture, value);
					if (key != null) {
						result.Add(key, value);
					}
				}

				_lookupTables.Add(culture, result);
			}
			return result;
		}

		public override object ConvertFrom(ITypeDescriptorContext context,
										   CultureInfo culture,
										   object value) {
			if (value is string) {
				Dictionary<string, object> lookup = GetLookupTable(culture);
				object result = null;
				if (!lookup.TryGetValue(value as string, out result)) {
					result = base.ConvertFrom(context, culture, value);
				}
				return result;
			}

			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context,
										 CultureInfo culture,
										 object value,
										 Type destinationType) {
			if (value != null &&
				 destinationType == typeof(string)) {

				Type type = value.GetType();
				// A flags combination yields a joined name, for example "Color_Red, Blue".
				string key = String.Format("{0}_{1}", type.Name, value.ToString());

				string result = _resourceManager.GetString(key, culture);
				if (result == null)
					result = key;

				return result;
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
