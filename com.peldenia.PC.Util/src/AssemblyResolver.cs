/*
 * Adds a handler to the current application domain's AssemblyResolve event, which the runtime
 * raises when it cannot locate an assembly by itself.
 */
namespace com.peldenia.PC.Util {
	using System;
	using System.Reflection;
	using System.Security.Cryptography;

	public static class AssemblyResolver {
		public static void HookAssemblyResolver() {
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
		}

		private static Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args) {
			return null;
		}
	}
}
