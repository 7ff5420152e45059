/*
 * Reflection helpers that list a type's public instance properties, with their names, types and
 * current values. Every overload reduces to GetProperties with the public and instance flags, so
 * static and non-public properties are left out and inherited public ones are included. The
 * generic overloads use the compile-time type. The Object overloads use the runtime type and need
 * a non-null object.
 */
namespace LINQPad {
	using System;
	using System.Reflection;
	using System.Linq;
    using System.Collections.Generic;
	
	public static class CustomMemberProvider {
		public static IEnumerable<PropertyInfo> GetPublicProperties(Type type) {
			return type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
		}
		public static IEnumerable<PropertyInfo> GetPublicProperties<T>() {
			return GetPublicProperties(typeof(T));
		}
		public static IEnumerable<PropertyInfo> GetPublicProperties(Object obj) {
			return GetPublicProperties(obj.GetType());
		}
		
		public static IEnumerable<String> GetNames(IEnumerable<PropertyInfo> properties) {
			return properties.Select(prop => prop.Name);
		}
		public static IEnumerable<String> GetNames(Type type) {
			return GetNames(type.GetProperties(BindingFlags.Instance | BindingFlags.Public));
		}
		public static IEnumerable<String> GetNames<T>() {
			return GetNames(typeof(T));
		}
		public static IEnumerable<String> GetNames(Object obj) {
			return GetNames(obj.GetType());
		}

		public static IEnumerable<Type> GetTypes(IEnumerable<PropertyInfo> properties) {
			return properties.Select(prop => prop.PropertyType);
		}
		public static IEnumerable<Type> GetTypes(Type type) {
			return GetTypes(type.GetProperties(BindingFlags.Instance | BindingFlags.Public));
		}
		public static IEnumerable<Type> GetTypes<T>() {
			return GetTypes(typeof(T));
		}
		public static IEnumerable<Type> GetTypes(Object obj) {
			return GetTypes(obj.GetType());
		}
		
		public static IEnumerable<Object> GetValues(IEnumerable<PropertyInfo> properties, Object obj) {
			// Lazy: each value is read from obj only when the sequence is enumerated, and read
			// again on each new enumeration.
			return properties.Select(prop => prop.GetValue(obj, null));
		}
		public static IEnumerable<Object> GetValues(Type type, Object obj) {
			return GetValues(type.GetProperties(BindingFlags.Instance | BindingFlags.Public), obj);
		}
		/// <summary>
		/// T is the static type at the call site, so properties declared only on a derived runtime
		/// type are missed; the Object overload picks them up.
		/// </summary>
		public static IEnumerable<Object> GetValues<T>(T obj) {
			return GetValues(typeof(T), obj);
		}
		public static IEnumerable<Object> GetValues(Object obj) {
			return GetValues(obj.GetType(), obj);
		}
	}
}
