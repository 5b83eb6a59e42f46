using System;
using System.Collections;
using System.Windows.Forms;
 

namespace QW_API
{
	/// <summary>
	/// Summary description for ExceptionLog.
	/// </summary>
	public class ExceptionLog
	{
		public delegate void ExceptionHandler(Exception ex);
		public static event ExceptionHandler ExceptionAdded;

		private static ArrayList _lstExceptionLog = new ArrayList();
		
		/// <summary>
		/// The value is -1 until the first exception is logged. After that it is the index of the
		/// newest entry.
		/// </summary>
		private static int _iLastExceptionIndex = -1;


		public static ArrayList lstExceptionLog
		{
			get{ return _lstExceptionLog; }
		}

		public static int iLastExceptionIndex 
		{
			get{ return _iLastExceptionIndex; }
		}
		


		public static void vHandleException(Exception ex)
		{
			// The log is static, so every caller in the process shares it. Nothing ever removes
			// entries.
			_lstExceptionLog.Add(ex);
			_iLastExceptionIndex=_lstExceptionLog.Count-1;
			if(ExceptionAdded!=null)
				ExceptionAdded(ex);
		}
		public static void vHandleExceptionMsgBox(Exception ex)
		{
			_lstExceptionLog.Add(ex);
			_iLastExceptionIndex=_lstExceptionLog.Count-1;
			if(ExceptionAdded!=null)
				ExceptionAdded(ex);
			// The message box appears only after the entry is logged and subscribers are notified.
			// It is modal.
			MessageBox.Show(ex.Message);
		}
	}
}
