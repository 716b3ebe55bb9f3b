/*
 * Moves table data between XML files and TableData arrays through DEXMLReader and DEXMLWriter. It
 * also builds SQL value text for one row, either from a plain column name or from an EVAL(...)
 * template whose quoted parts name columns or Prompt lookups.
 */
using System;
using BrineBex.RenveTia.Objects;

namespace BrineBex.ModelEngine.DatabaseTools
{
    public static class DataEngine
    {
        #region Methods   ----------------------------------------------------

        /// <summary>
        /// Imports XML and returns Data tables.
        /// </summary>
        public static TableData[] Import(string xmlPath)
        {
            DEXMLReader reader = new DEXMLReader(xmlPath);
            return reader.DataTableArray;
        }

        /// <summary>
        /// Gets the expression and replaces CM() calls with appropriate values.
        /// </summary>
        public static string GetExpression(TableData data, int rowNumber, string expression)
        {
            // Row numbers at or beyond the row count throw before any lookup.
            if (rowNumber >= data.Rows.Length) throw new Exception("Row Number is greater than the number of datarows.");

            RowData row = data.Rows[rowNumber];
            return GetExpression(data, row, expression);
        }

        /// <summary>
        /// Gets the expression and replaces CM() calls with appropriate values.
        /// </summary>
        public static string GetExpression(TableData data, RowData row, string expression)
        {
            string expr = "";
            // The EVAL( prefix is matched case-insensitively, and the expression must be longer
            // than five characters.
            if (expression.Length > 5 && expression.Substring(0, 5).ToUpper().Equals("EVAL("))
            {
                // Drops the "EVAL(" prefix and the last character, which is taken to be the
                // closing parenthesis.
                string loadedStr = expression.Substring(5, expression.Length - 6);
                // Pieces at even positions sit outside quotes and become literals, and odd ones
                // are column names. Example: "EVAL(Hi 'Name')" splits into "Hi ", "Name" and "",
                // giving "'Hi ' + '<Name value>' + ''".
                string[] strArr = loadedStr.Split('\'');
                for (int i = 0; i < strArr.Length; i++)
                {
                    if (i > 0 && i < strArr.Length) expr += " + ";
                    switch (i % 2)
                    {
                        case 0:
                            expr += "'" + strArr[i] + "'";
                            break;
                        case 1:
                            if (strArr[i].Contains(".Prompt("))
                            {
                                string table = strArr[i].Substring(0, strArr[i].IndexOf(".Prompt("));
                                // Example: "T.Prompt(S.C,X.V)" gives table "T" and parms
                                // "S.C,X.V", then source "S" and value "V". For piece 1 the output
                                // is "(cast([S1].[V] as varchar))".
                                string parms = strArr[i].Substring(strArr[i].IndexOf(".Prompt(") + 8, strArr[i].Length - 1 - 8 - table.Length);
                                string[] parmsArr = parms.Split(',');
                                string source = parmsArr[0].Split('.')[0];
                                string sourceCol = parmsArr[0].Split('.')[1];
                                string value = parmsArr[1].Split('.')[1];

                                expr += "(cast([" + source + i + "].[" + value + "] as varchar))";
                            }
                            else
                                expr += "'" + row.Items[data.ColumnIndex(strArr[i])].ToString().Replace("'", "''") + "'";
                            break;
                    }
                }

            }
            else
            {
                // Without EVAL, the whole expression is a column name, and its value is formatted
                // by GlobalObjectsSQL.ReturnForDataEntry.
                expr = GlobalObjectsSQL.ReturnForDataEntry(row.Items[data.ColumnIndex(expression)]);
            }
            return expr;
        }

        /// <summary>
        /// Export TableData into xml file.
        /// </summary>
        public static void Export(TableData[] data, string path)
        {
            // The data is handed to the writer, which writes it to path when Write is called.
            DEXMLWriter writer = new DEXMLWriter(path);
            writer.TableData = data;
            writer.Write();
        }
        #endregion
    }
}
