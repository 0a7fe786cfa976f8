/*
 * Base class for delimiter-separated text that takes the derived type as T, so its static helpers
 * can read that type's Separator. MakeField quotes one value, MakeLine quotes and joins one row,
 * and MakePage joins rows with the platform newline. The instance method Deserialize splits text
 * back into row and column dictionaries, honouring quotes.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Galsanex.Common.Lib.Serialization.BaseClasses
{
    public class ValueSeparated<T> where T : ValueSeparated<T>
    {
        public virtual string Separator { get { return ""; } }
        /// <summary>Wraps a string field in quotes, and escapes the containing string with quotes</summary>
        public static string MakeField(string value)
        {
            // Example: He said "hi" becomes "He said ""hi""", and null becomes "".
            value = value ?? "";
            //escape quotes with a double quote as demanded by .csv:
            value = value.Replace("\"", "\"\"");
            value = string.Format("\"{0}\"", value);
            return value;
        }

        /// <summary>
        /// Overwrites each element of the passed array with its quoted form. T needs a public
        /// parameterless constructor for Activator.CreateInstance. With CSV, ["a","b"] gives
        /// "a","b".
        /// </summary>
        public static string MakeLine(string[] values)
        {
            //escape quotes with a double quote as demanded by .csv:
            for (int i = 0; i < values.Length; i++)
                values[i] = MakeField(values[i]);

            T csv = (T)Activator.CreateInstance(typeof(T));
            string separator = csv.Separator;
            string line = string.Join(separator, values);
            return line;
        }

        public static string MakePage(string[][] values)
        {
            var rows = new List<string>();
            for (int i = 0; i < values.Length; i++)
                rows.Add(MakeLine(values[i]));
            // No trailing newline is added, and an empty array gives "".
            string page = string.Join(System.Environment.NewLine, rows.ToArray());
            return page;
        }

		public Dictionary<int, Dictionary<int, string>> Deserialize(string SeparatedValues)
		{
			if (string.IsNullOrEmpty(SeparatedValues))
				return null;

			Dictionary<int, Dictionary<int, string>> ret = new Dictionary<int, Dictionary<int, string>>();
			// Removes carriage returns and collapses doubled newlines, so CRLF text splits on LF
			// alone.
			SeparatedValues = SeparatedValues.Replace("\r", "").Replace("\n\n", "\n");
			string[] rows = SeparatedValues.Split(new string[] { "\n" }, StringSplitOptions.None);
			int row_count = 0;
			foreach (string test_row in rows)
			{
				Dictionary<int, string> row = new Dictionary<int, string>();

				int column_count = 0;
				bool in_quoted_value = false;
				string in_value = "";
				for (int i = 0; i < test_row.Length; i++)
				{
					string c = Convert.ToString(test_row[i]);
					// Quote characters only toggle the quoted state and are not kept, so a
					// separator inside quotes stays in the value: "x,y",z gives {0:"x,y",1:"z"}.
					if (c == Separator && !in_quoted_value)
					{
						row[column_count] = in_value;
						in_value = "";
						column_count++;
					}
					else if (c == "\"")
					{
						in_quoted_value = !in_quoted_value;
					}
					else
						in_value += c;
				}

				// The last field is stored after the loop, so n separators give n+1 columns and an
				// empty line gives one empty column.
				row[column_count] = in_value;
				ret[row_count] = row;
				row_count++;
			}

			return ret;
		}
    }
}
