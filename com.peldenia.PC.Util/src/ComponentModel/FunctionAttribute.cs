/*
 * Attribute that names a method by its type and name, with an optional label, and exposes it as a
 * one-argument delegate. Several may be placed on one target.
 */
namespace com.peldenia.PC.Util.ComponentModel {
    using System;
    using System.Reflection;

    [AttributeUsage(AttributeTargets.All,
        Inherited = true,
        AllowMultiple = true)]
    public sealed class FunctionAttribute : Attribute {
        private MethodInfo _methodInfo;

        public string Label { get; private set; }
        public FunctionAttribute(Type type, String methodName) {
            // Lookup by name alone finds public methods; an overloaded name makes Type.GetMethod
            // throw AmbiguousMatchException.
            _methodInfo = type.GetMethod(methodName);
            this.Label = String.Empty;
        }
        public FunctionAttribute(Type type, String methodName, String label) : this(type, methodName) {
            this.Label = label;
        }
        public FunctionAttribute(Type type, String methodName, BindingFlags bindingFlags) {
            _methodInfo = type.GetMethod(methodName, bindingFlags);
            this.Label = String.Empty;
        }
        public FunctionAttribute(Type type, String methodName, String label, BindingFlags bindingFlags) :
            this(type, methodName, bindingFlags) {
            this.Label = label;
        }

        /// <summary>
        /// Invokes with a null target, so the method must be static and take one parameter; a new
        /// delegate is built on each read.
        /// </summary>
        public Func<Object, Object> Function { get { return arg => _methodInfo.Invoke(null, new Object[] { arg }); } }
    }
}
