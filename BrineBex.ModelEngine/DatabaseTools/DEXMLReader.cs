/*
 * Loads a model data file into memory as a list of TableData objects and lets callers look tables
 * up by name or by position. The constructor resolves the path, and Init then parses the whole
 * file once. After that the list is only read. Each Table element becomes one TableData, whose
 * Column elements give the column names and types. Each DataRow element becomes one RowData, and
 * each of its values is converted using the type of the column at the same position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BrineBex.RenveTia.Objects;

namespace BrineBex.ModelEngine.DatabaseTools
{
    internal class DEXMLReader
    {
        /// <summary>
        /// Returns a new array on each call, so callers cannot add or remove loaded tables, and
        /// each name lookup below makes its own copy.
        /// </summary>
        public TableData[] DataTableArray
        {
            get
            {
                return dataTableArray.ToArray();
            }
        }

        public string XmlFilePath
        {
            get { return xmlFilePath; }
        }

        private string xmlFilePath = null;
        private List<TableData> dataTableArray = new List<TableData>();

        public DEXMLReader(string path)
        {
            // The XmlTextReader is used only for its BaseURI, which turns the given path into a
            // URI that Init then loads; the reader is disposed before Init runs.
            using (XmlTextReader temp = new XmlTextReader(path))
            {
                xmlFilePath = temp.BaseURI;
            }

            Init();
        }

        /// <summary>
        /// Uses an exact, case-sensitive match on the table name and stops at the first match.
        /// </summary>
        public bool DataTableExists(string name)
        {
            foreach (TableData data in DataTableArray)
                if (data.Name.Equals(name))
                    return true;

            return false;
        }

        /// <summary>
        /// Returns the first table whose name matches exactly, or null when none does.
        /// </summary>
        public TableData GetTable(string name)
        {
            foreach (TableData data in DataTableArray)
                if (data.Name.Equals(name))
                    return data;

            return null;
        }

        public TableData GetTable(int index)
        {
            // An out-of-range index returns null instead of throwing; e.g. with 3 tables loaded,
            // index 3 or -1 gives null.
            if (index >= dataTableArray.Count || index < 0)
                return null;
            else
                return dataTableArray[index];
        }

        private void Init()
        {
            if(XmlFilePath == null)
                throw new NullReferenceException("Error: Model file not selected.");

            XmlDocument data = new XmlDocument();
            // With no resolver set, external references such as a DTD are not fetched while the
            // file loads.
            data.XmlResolver = null;
            data.Load(XmlFilePath);
            
            XmlNode root = data.DocumentElement;

            // The root element must be Data, compared after trimming and ignoring case; any other
            // root stops loading with an exception.
            if (!root.Name.Trim().ToUpper().Equals("DATA"))
                throw new Exception("Error: Model file is corrupted.");

            foreach (XmlNode table in root.ChildNodes)
            {
                // Only Table children are read, and any other child node of the root is skipped.
                if (table.Name.ToUpper() == "TABLE")
                {
                    // A Table without a Name attribute produces a table whose name is null.
                    TableData dT = new TableData(table.Attributes["Name"] == null ? null : table.Attributes["Name"].Value);

                    foreach (XmlNode node in table.ChildNodes)
                    {
                        switch (node.Name.ToUpper())
                        {
                            case "COLUMN":
                                ColumnType type;
                                // The Type attribute is required and is matched ignoring case, so
                                // "varchar" maps to VARCHAR; an unknown type throws.
                                switch (node.Attributes["Type"].Value.ToUpper())
                                {
                                    case "GUID":
                                        type = ColumnType.GUID;
                                        break;
                                    case "VARCHAR":
                                        type = ColumnType.VARCHAR;
                                        break;
                                    case "INT":
                                        type = ColumnType.INT;
                                        break;
                                    case "FLOAT":
                                        type = ColumnType.FLOAT;
                                        break;
                                    case "BIT":
                                        type = ColumnType.BIT;
                                        break;
                                    case "DATETIME":
                                        type = ColumnType.DATETIME;
                                        break;
                                    default:
                                        throw new NullReferenceException("Column type not found");
                                }

                                dT.AddColumnDefinition(node.Attributes["Name"] == null ? null : node.Attributes["Name"].Value, type);
                                break;
                            case "DATAROW":
                                RowData rows = new RowData();
                                // count advances only on Value elements, so the nth Value is
                                // converted with the type of the nth column defined so far in this
                                // table; e.g. with columns GUID then VARCHAR, the second Value is
                                // read as VARCHAR.
                                int count = 0;
                                foreach (XmlNode value in node.ChildNodes)
                                {
                                    if (value.Name.ToUpper() == "VALUE")
                                    {
                                        // Null="true" (trimmed, any case) stores DBNull and skips
                                        // type conversion, but the column position still advances.
                                        if (value.Attributes["Null"] != null && value.Attributes["Null"].Value.Trim().ToUpper().Equals("TRUE"))
                                            rows.Insert(DBNull.Value);
                                        else
                                            rows.Insert(value.InnerText, dT.GetColumnType(count));

                                        count++;
                                    }
                                }
                                dT.AddRow(rows);
                                break;
                        }
                    }
                    
                    // Tables are kept in file order, which is the order GetTable(int) indexes.
                    dataTableArray.Add(dT);
                }
            }
        }
        
    }
}
