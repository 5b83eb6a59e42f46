/*
 * URL-encodes and URL-decodes text. Encoding turns the text into UTF-8 bytes and keeps letters,
 * digits and -_.!*'() as they are. A space becomes '+', and any other byte becomes '%' plus two
 * lowercase hex digits. Decoding reads '+', %xx and %uXXXX escapes. It collects the result in a
 * UrlDecoder, which decodes each run of raw bytes together, so a multi-byte character spelled as
 * several %xx escapes comes back whole.
 */
using System;
using System.Text;

namespace QW_API.Utils
{
	
	internal class HttpUtility
	{
		private class UrlDecoder
		{
			internal UrlDecoder(int bufferSize, Encoding encoding)
			{
				this._bufferSize = bufferSize;
				this._encoding = encoding;
				// Each input character adds at most one byte or one char, so buffers sized to the
				// input length are large enough.
				this._charBuffer = new char[bufferSize];
			}

			internal void AddByte(byte b)
			{
				if (this._byteBuffer == null)
				{
					this._byteBuffer = new byte[this._bufferSize];
				}
				// Bytes build up here until a char arrives or GetString is called.
				this._byteBuffer[this._numBytes++] = b;
			}

			internal void AddChar(char ch)
			{
				if (this._numBytes > 0)
				{
					this.FlushBytes();
				}
				this._charBuffer[this._numChars++] = ch;
			}

			private void FlushBytes()
			{
				if (this._numBytes > 0)
				{
					// The whole pending run is decoded in one call. For example, "%c3%a9" gives
					// bytes c3 a9, and UTF-8 turns them into one 'é'.
					this._numChars += this._encoding.GetChars(this._byteBuffer, 0, this._numBytes, this._charBuffer, this._numChars);
					this._numBytes = 0;
				}
			}
			internal string GetString()
			{
				if (this._numBytes > 0)
				{
					this.FlushBytes();
				}
				if (this._numChars > 0)
				{
					return new string(this._charBuffer, 0, this._numChars);
				}
				return string.Empty;
			}

			//fields
			private int _bufferSize;
			private byte[] _byteBuffer;
			private char[] _charBuffer;
			private Encoding _encoding;
			private int _numBytes;
			private int _numChars;
		}

		private HttpUtility()
		{
		}
		
		public static string UrlEncode(string str)
		{
			if (str == null)
				return null;
			return UrlEncode(str, Encoding.UTF8);
		}

		public static string UrlEncode(string str, Encoding e)
		{
			if (str == null) return null;
      
			// The encoded bytes are all ASCII, so reading them as ASCII loses nothing.
			return Encoding.ASCII.GetString(UrlEncodeToBytes(str, e));
		}

		public static byte[] UrlEncodeToBytes(string str, Encoding e)
		{
			if (str == null) return null;
			byte[] bytes = e.GetBytes(str);
			return UrlEncodeBytesToBytesInternal(bytes, 0, bytes.Length, false);
		}

		public static string ExtractUrlEncodedValue(string str, string delimStr, int index)
		{
			if(str == null) return null;
			// Any character in delimStr splits the string. For example, ("x=a%20b", "=", 1) gives
			// "a b".
			string [] strArr = str.Split(delimStr.ToCharArray());
			// No Index Value
			if(strArr.Length <= index) return "";
			return UrlDecode(strArr[index]);

		}

		private static byte[] UrlEncodeBytesToBytesInternal(byte[] bytes, int offset, int count, bool alwaysCreateReturnValue)
		{
			int cSpaces = 0;
			int cUnsafe = 0;
           
			// A first pass counts the bytes so the output can be sized exactly. A space stays one
			// byte and an escaped byte becomes three.
			for (int i=0; i<count; i++)
			{
				char ch = (char) bytes[offset + i];
                
				if (ch == ' ')
					cSpaces++;
				else if (!IsSafe(ch))
					cUnsafe++;
			}
                        
			if (!alwaysCreateReturnValue && cSpaces == 0 && cUnsafe == 0)
				return bytes;
                
			// For example, "a b&" is 4 bytes with one unsafe byte, giving 6 bytes: "a+b%26".
			byte[] expandedBytes = new byte[count + cUnsafe*2];
			int pos = 0;
                        
			for (int i=0; i<count; i++)
			{
				byte b = bytes[offset + i];
				char ch = (char) b;
        
				if (IsSafe(ch))
				{
					expandedBytes[pos++] = b;
				}
				else if (ch == ' ')
				{
					expandedBytes[pos++] = (byte)'+';
				}
				else
				{
					expandedBytes[pos++] = (byte)'%';
					expandedBytes[pos++] = (byte) IntToHex((b >> 4) & 0xf);
					expandedBytes[pos++] = (byte) IntToHex(b & 0x0f);
				}
			}
	            
			return expandedBytes;
		}

		private static char IntToHex(int n)
		{
			if (n <= 9)
				return (char)(n + '0');
			else
				return (char)(n - 10 + 'a');
		}
		
		private static bool IsSafe(char ch)
		{
			if (ch >= 'a' && ch <= 'z' || ch >= 'A' && ch <= 'Z' || ch >= '0' && ch <= '9')
				return true;
            
			switch (ch)
			{
				case '-':
				case '_':
				case '.':
				case '!':
				case '*':
				case '\'':
				case '(':
				case ')':
					return true;
			}

			return false;
		}

		// Decode Methods

		public static string UrlDecode(string str)
		{
			if (str == null)
				return null;
			return UrlDecode(str, Encoding.UTF8);
		}

		public static string UrlDecode(string str, Encoding e)
		{
			if (str == null) return null;
			return UrlDecodeStringFromStringInternal(str, e);
		}

		private static string UrlDecodeStringFromStringInternal(string s, Encoding e)
		{
			int length = s.Length;
			UrlDecoder helper = new UrlDecoder(length, e);
	    
			for (int i=0; i<length; i++)
			{
				char ch = s[i];
        
				if (ch == '+')
				{
					ch = ' ';
				}
				else if (ch == '%' && i < length-2)
				{
					// %uXXXX needs five more characters and gives one UTF-16 char directly. A bad
					// escape falls through, and its '%' is kept as written.
					if (s[i+1] == 'u' && i < length - 5)
					{
						int h1=HexToInt(s[i+2]);
						int h2=HexToInt(s[i+3]);
						int h3=HexToInt(s[i+4]);
						int h4=HexToInt(s[i+5]);
						
						if (h1 >= 0 && h2 >= 0 && h3 >= 0 && h4 >= 0)
						{	// valid 4 hex chars
							ch = (char)((h1 <<12 ) | (h2 << 8) | (h3 << 4) | h4);
							i += 5;
							helper.AddChar(ch);
							continue;
						}
					}
					else
					{
						int h1=HexToInt(s[i+1]);
						int h2=HexToInt(s[i+2]);
	                    
						if (h1 >= 0 && h2 >= 0)
						{	// valid 2 hex chars
							byte b = (byte) ((h1 << 4) | h2);
							i += 2;
							helper.AddByte(b);
							continue;
						}
					}
				}
        
				// Seven-bit characters go in as bytes, so they keep their order next to escaped
				// bytes in the same run.
				if ((ch & 0xFF80) == 0)
					helper.AddByte((byte)ch); // 7 bit have to go as bytes because of Unicode
				else
					helper.AddChar(ch);
			}
	    
			return helper.GetString();
	   }
	   
		private static int HexToInt(char h)
		{
			if (h >= '0' && h <= '9')
				return h - '0';
	    
			if (h >= 'a' && h <= 'f')
				return h - 'a' + 10;
	    
			if (h >= 'A' && h <= 'F')
				return h - 'A' + 10;
	    
			// A return of -1 tells the caller to reject the escape.
			return -1;
		}
	}
}
