// Table file format read by LoadDBBase (every master table, GuildMaster and CaltaDex alike):
//   path     StreamingAssets/<folder>/<table>.tsv, e.g. StreamingAssets/gamedata/gd_item.tsv
//   encoding UTF-8 (a byte order mark is allowed); lines end with \n or \r\n
//   line 1   the column names, tab-separated, each with its type after a colon:
//            id:int<TAB>name:string<TAB>disp_x:double
//            types: int (Int32), string, double, float (Single), long (Int64), bool
//   line 2.. one row per line, cells tab-separated in the header's order; empty lines are skipped
//   cells    plain text, no quotes. In a string cell the pairs \n, \t and \\ stand for a line
//            break, a tab and a backslash. A row with fewer cells than columns gets empty cells.
//            An empty number cell is 0, an empty bool cell false; bool is 1/0 or true/false.
//            Numbers use '.' as the decimal point.
// The DataTable columns get exactly these types, so a loader's (int)/(string)/(double) casts unbox.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// Base of the table loaders. CreateDBFolder reads one table file into dataTable; the derived
    /// loader then walks dataTable.Rows.
    /// </summary>
    public class LoadDBBase : MonoBehaviour
    {
        /// <summary>The table read by the last CreateDBFolder call.</summary>
        protected DataTable dataTable;

        /// <summary>
        /// Reads StreamingAssets/folderName/tableName.tsv into dataTable.
        /// </summary>
        protected void CreateDBFolder(string folderName, string tableName)
        {
            dataTable = ReadTable(Application.streamingAssetsPath + "/" + folderName + "/" + tableName + ".tsv", tableName);
        }

        /// <summary>
        /// The plain tables are read in place, so there is no extracted copy to remove.
        /// </summary>
        protected void DeleteFile(string folderName)
        {
        }

        /// <summary>1 (any non-zero value) is true, 0 is false.</summary>
        protected bool ConversionBool(int value)
        {
            return value != 0;
        }

        /// <summary>
        /// Reads one table file in the format described at the top of this file.
        /// </summary>
        public static DataTable ReadTable(string path, string tableName)
        {
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            DataTable table = new DataTable(tableName);

            string[] header = lines[0].TrimEnd('\r').Split('\t');
            Type[] types = new Type[header.Length];
            for (int i = 0; i < header.Length; i++)
            {
                string[] pair = header[i].Split(':');
                string typeName = pair.Length > 1 ? pair[1].Trim() : "string";
                types[i] = ColumnType(typeName);
                table.Columns.Add(pair[0].Trim(), types[i]);
            }

            for (int l = 1; l < lines.Length; l++)
            {
                string line = lines[l].TrimEnd('\r');
                if (line.Length == 0)
                {
                    continue;
                }
                string[] cells = line.Split('\t');
                DataRow row = table.NewRow();
                for (int i = 0; i < header.Length; i++)
                {
                    string cell = i < cells.Length ? cells[i] : string.Empty;
                    row[i] = CellValue(types[i], cell);
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private static Type ColumnType(string typeName)
        {
            switch (typeName)
            {
                case "int": return typeof(int);
                case "string": return typeof(string);
                case "double": return typeof(double);
                case "float": return typeof(float);
                case "long": return typeof(long);
                case "bool": return typeof(bool);
            }
            throw new FormatException("unknown column type: " + typeName);
        }

        private static object CellValue(Type type, string cell)
        {
            if (type == typeof(string))
            {
                return Unescape(cell);
            }
            string text = cell.Trim();
            if (type == typeof(bool))
            {
                return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            }
            if (text.Length == 0)
            {
                text = "0";
            }
            if (type == typeof(int))
            {
                return int.Parse(text, CultureInfo.InvariantCulture);
            }
            if (type == typeof(long))
            {
                return long.Parse(text, CultureInfo.InvariantCulture);
            }
            if (type == typeof(float))
            {
                return float.Parse(text, CultureInfo.InvariantCulture);
            }
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        private static string Unescape(string cell)
        {
            if (cell.IndexOf('\\') < 0)
            {
                return cell;
            }
            StringBuilder sb = new StringBuilder(cell.Length);
            for (int i = 0; i < cell.Length; i++)
            {
                char c = cell[i];
                if (c == '\\' && i + 1 < cell.Length)
                {
                    char n = cell[i + 1];
                    if (n == 'n') { sb.Append('\n'); i++; continue; }
                    if (n == 't') { sb.Append('\t'); i++; continue; }
                    if (n == '\\') { sb.Append('\\'); i++; continue; }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
