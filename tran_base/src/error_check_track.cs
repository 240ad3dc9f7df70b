/*
 * Gathers error messages into one newline-separated text and reports whether any were added, so a
 * caller can record several failures before showing them together under a trimmed heading.
 */
using System;
using System.Runtime.InteropServices;

namespace tran_base
{
	public class error_check_track : IDisposable
	{
		private string errortxt;
		private string errpreamble;

		public error_check_track(string errpreamble_in)
		{
			errortxt = "";
			errpreamble = errpreamble_in.Trim();
			GC.KeepAlive(this);
		} //End error_check_track

		private void ns()
		{
		} //End ns
		
		/// <summary>
		/// Blank or whitespace-only input is skipped. Other input is trimmed and appended on a new
		/// line, so "a" then " b " gives "a", newline, "b".
		/// </summary>
		public void error_add(string str)
		{
			if (str.Trim() != "")
			{
				if (errortxt != "")
				{
					errortxt += Environment.NewLine;  
				} //End if
	            errortxt += str.Trim(); 
			} //End if
			GC.KeepAlive(this);
		} //End error_add
		
		[return: MarshalAs(UnmanagedType.U1)]
		public bool is_error()
		{
			bool iserror = (errortxt != "");
			GC.KeepAlive(this);
			return iserror;
		} //End is_error

		public string error_str
		{
			get
			{
				if(is_error())
				{
					if(errpreamble != "")
					{
						// With preamble "Load" and error "x", this gives "Load:", a blank line,
						// then "x".
						string fulltext = (errpreamble + ":" + Environment.NewLine + Environment.NewLine + errortxt);
						GC.KeepAlive(this);
						return fulltext;
					}
					else
					{
						GC.KeepAlive(this);
						return errortxt;
					} //End if
				}
				else
				{
					return "";
				} //End if
			}
		} //End error_str
		
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		} //End Dispose
		
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		} //End Dispose
	} //End error_check_track
}
