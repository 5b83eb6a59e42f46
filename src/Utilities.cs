using System;
using System.Collections;
using System.Windows.Forms;

namespace QW_API
{
	/// <summary>
	/// Summary description for Utilities.
	/// </summary>
	
	

	#region Utilities
	/// <summary>
	/// Generic class to be used by more than one question type	
	/// </summary>
	internal class Utilities
	{
		
		
			
		/// <summary>
		/// Stores the alphabet. 
		/// </summary>
		public static ArrayList Alphabet = new ArrayList();
		/// <summary>
		/// The static constructor fills 'a' through 'z' once, on first use. Indexes 26 and above
		/// throw ArgumentOutOfRangeException, which caps every question at 26 choices.
		/// </summary>
		static Utilities()
		{
			//ASCII index the alphabet
			char c;

			for (int i=0; i<26; i++)
			{
				c=Convert.ToChar(Convert.ToInt32('a')+i);
				Alphabet.Add(c.ToString());
			}
			
		}
	}
	#endregion
}
