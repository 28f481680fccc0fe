/*
 * Expands three-character codes beginning with '$' in text. '$x&' becomes the level, '$x*' becomes
 * valuex times the level, and '$x@' becomes a line break, where x is any character. Each pass
 * finds the first '$', replaces three characters, and then searches again from the start.
 */
using UnityEngine;
using System;

public class StringTranslate
{
	public StringTranslate()
	{
	}
	public static string Translate(string str, int Level, int valuex)
	{
		int PosPos = pos('$', str);
		while (PosPos >= 0)
		{
			char ch2;
			char ch = ch2 = '\0';
			GetPosChar(str, PosPos + 1, out ch);
			GetPosChar(str, PosPos + 2, out ch2);
			float num2 = 0f;
			string str2 = null;
			// A code with any other third character is removed, because str2 stays null and writes
			// nothing.
			switch (ch2)
			{
				case '&':
					str2 = Level.ToString();
					break;

				case '*':
					switch (ch)
					{
						case '0':
							num2 = valuex * ((float)Level);
							str2 = num2.ToString();
							break;
					}
					// valuex 5 at Level 3 gives "15".
					num2 = valuex * ((float)Level);
					str2 = num2.ToString();
					break;

				case '@':
					str2 = "\n";
					break;
			}
			str = ReplaceStr(PosPos, 3, str, str2);
			PosPos = pos('$', str);
		}
		return str;
	}
	/// <summary>尋找$的位置</summary>
	public static int pos(char ch, string str)
	{
		char[] chstr2 = new char[str.Length];
		System.IO.StringReader sr2 = new System.IO.StringReader(str);
		sr2.Read(chstr2, 0, str.Length);
		sr2.Close();
		for (int loopcount = 0; loopcount < str.Length; loopcount++)
		{
			if (chstr2[loopcount] == ch)
			{
				return loopcount;
			}
		}
		return -1;
	}
	/// <summary>取出指定位置的字元</summary>
	public static bool GetPosChar(string str, int idx, out char o_Ch)
	{
		if (idx > str.Length || idx < 0)
		{
			o_Ch = ' ';
			return false;
		}
		char[] chstr2 = new char[str.Length];
		System.IO.StringReader sr2 = new System.IO.StringReader(str);
		sr2.Read(chstr2, 0, str.Length);
		sr2.Close();
		o_Ch = chstr2[idx];		
		return true;
	}

	/// <summary>取代掉特定位置特定長度的字串</summary>
	public static string ReplaceStr(int Index, int Count, string str, string changestr)
	{
		char[] chstr = new char[str.Length];
		System.IO.StringReader sr = new System.IO.StringReader(str);
		sr.Read(chstr, 0, str.Length);
		sr.Close();
		System.IO.StringWriter sw = new System.IO.StringWriter();
		// Copies the characters before Index, then the new text, then everything after
		// Index+Count. For example, "ab$0&c" at Level 2 becomes "ab2c".
		sw.Write(chstr, 0, Index);
		sw.Write(changestr);
		sw.Write(chstr, Index + Count, chstr.Length - (Index + Count));
		str = sw.ToString();
		return str;
	}
}
