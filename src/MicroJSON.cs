/*
 * Parses JSON by recursive descent over one index passed by ref. ParseValue looks at the first
 * non-space character and hands off to the object, array, string or number parser, and each parser
 * leaves the index just past what it read. Deserialize then requires only whitespace to remain.
 * Trailing text, or any SystemException raised while parsing (a format error, running off the end,
 * bad hex), becomes null. A literal JSON null also gives null, so null alone does not tell an
 * error apart.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Small JSON reader: objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;,
/// whole numbers long, other numbers double. Text that is not JSON gives null.
/// </summary>
public static class MicroJSON
{
	public static object Deserialize(string json)
	{
		if (json == null)
		{
			return null;
		}
		int index = 0;
		try
		{
			object value = ParseValue(json, ref index);
			SkipWhite(json, ref index);
			// Trailing non-whitespace, as in "1 2", makes the whole result null.
			return index == json.Length ? value : null;
		}
		catch (SystemException)
		{
			return null;
		}
	}

	private static void SkipWhite(string json, ref int index)
	{
		while (index < json.Length && char.IsWhiteSpace(json[index]))
		{
			index++;
		}
	}

	private static object ParseValue(string json, ref int index)
	{
		SkipWhite(json, ref index);
		// Empty or all-whitespace input throws an index exception here, which Deserialize turns
		// into null.
		char c = json[index];
		if (c == '{')
		{
			return ParseObject(json, ref index);
		}
		if (c == '[')
		{
			return ParseArray(json, ref index);
		}
		if (c == '"')
		{
			return ParseString(json, ref index);
		}
		if (c == '-' || char.IsDigit(c))
		{
			return ParseNumber(json, ref index);
		}
		// Literals are matched by ordinal comparison of the next 4 or 5 characters, so a shorter
		// remainder such as "tru" does not match.
		if (string.CompareOrdinal(json, index, "true", 0, 4) == 0)
		{
			index += 4;
			return true;
		}
		if (string.CompareOrdinal(json, index, "false", 0, 5) == 0)
		{
			index += 5;
			return false;
		}
		if (string.CompareOrdinal(json, index, "null", 0, 4) == 0)
		{
			index += 4;
			return null;
		}
		throw new FormatException();
	}

	private static Dictionary<string, object> ParseObject(string json, ref int index)
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		index++;
		SkipWhite(json, ref index);
		if (json[index] == '}')
		{
			index++;
			return dict;
		}
		while (true)
		{
			SkipWhite(json, ref index);
			if (json[index] != '"')
			{
				throw new FormatException();
			}
			string key = ParseString(json, ref index);
			SkipWhite(json, ref index);
			if (json[index++] != ':')
			{
				throw new FormatException();
			}
			// A repeated key overwrites its earlier value.
			dict[key] = ParseValue(json, ref index);
			SkipWhite(json, ref index);
			char c = json[index++];
			if (c == '}')
			{
				return dict;
			}
			if (c != ',')
			{
				throw new FormatException();
			}
		}
	}

	private static List<object> ParseArray(string json, ref int index)
	{
		List<object> list = new List<object>();
		index++;
		SkipWhite(json, ref index);
		if (json[index] == ']')
		{
			index++;
			return list;
		}
		while (true)
		{
			list.Add(ParseValue(json, ref index));
			SkipWhite(json, ref index);
			char c = json[index++];
			if (c == ']')
			{
				return list;
			}
			if (c != ',')
			{
				throw new FormatException();
			}
		}
	}

	private static string ParseString(string json, ref int index)
	{
		StringBuilder sb = new StringBuilder();
		index++;
		while (true)
		{
			char c = json[index++];
			if (c == '"')
			{
				return sb.ToString();
			}
			if (c != '\\')
			{
				sb.Append(c);
				continue;
			}
			c = json[index++];
			switch (c)
			{
				case 'b': sb.Append('\b'); break;
				case 'f': sb.Append('\f'); break;
				case 'n': sb.Append('\n'); break;
				case 'r': sb.Append('\r'); break;
				case 't': sb.Append('\t'); break;
				case 'u':
					// Takes exactly the next four characters as hex for one UTF-16 unit, so a
					// surrogate pair arrives as two escapes.
					sb.Append((char)int.Parse(json.Substring(index, 4), NumberStyles.HexNumber));
					index += 4;
					break;
				// Any other escaped character, such as a quote, backslash or slash, is added as
				// itself.
				default: sb.Append(c); break;
			}
		}
	}

	private static object ParseNumber(string json, ref int index)
	{
		int start = index;
		// Scans greedily over sign, digit, point and exponent characters without checking their
		// order, so a malformed run fails in double.Parse.
		while (index < json.Length && "+-0123456789.eE".IndexOf(json[index]) >= 0)
		{
			index++;
		}
		string text = json.Substring(start, index - start);
		long l;
		// "42" becomes 42L; "4.2", "1e3" or an integer beyond long's range falls through to
		// double.
		if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
		{
			return l;
		}
		return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
	}
}
