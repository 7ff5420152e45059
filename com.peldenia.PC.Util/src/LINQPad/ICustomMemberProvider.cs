/*
 * Declares three sequences describing an object's members: their names, types and values.
 */
using System;
using System.Collections.Generic;

namespace LINQPad
{
	public interface ICustomMemberProvider
	{
		IEnumerable<string> GetNames();
		IEnumerable<Type> GetTypes();
		IEnumerable<object> GetValues();
	}
}
