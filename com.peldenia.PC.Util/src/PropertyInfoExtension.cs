/*
 * Returns a property's attributes and, when implement is set, also those on the same-named,
 * same-typed property of each interface the declaring type implements, which plain reflection does
 * not return. The property's own attributes come first. Duplicates are kept, and the result is
 * built lazily.
 */
namespace com.peldenia.PC.Util {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public static class PropertyInfoExtension {
        public static IEnumerable<Attribute> GetCustomAttributes(this PropertyInfo prop, bool inherit, bool implement) {
            var retVal = prop.GetCustomAttributes(inherit).Cast<Attribute>();
            if (implement) {
                return retVal.Concat(
                    prop.DeclaringType
                        .GetInterfaces()
                        .SelectMany(type => {
                            var subProp = type.GetProperty(prop.Name, prop.PropertyType);
                            if (subProp == null)
                                return Enumerable.Empty<Attribute>();
                            return subProp.GetCustomAttributes(inherit).Cast<Attribute>();
                        }));
            }
            return retVal;
        }
    }
}
