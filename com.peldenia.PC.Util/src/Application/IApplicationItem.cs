// Sytem imports:
using System;


namespace com.peldenia.PC.Util.Application
{
	public interface IApplicationItem
	{
		void InvokePreparation();
		void InvokeWork();
		void InvokeFinish();

		/// <summary>
		/// Returns a bool for each exception; implementers define what it means.
		/// </summary>
		bool InvokeExceptionHandler( Exception e );
	}
}
