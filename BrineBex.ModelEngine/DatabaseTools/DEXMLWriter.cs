/*
 * Collects TableData objects and writes them to one XML file in the layout that DEXMLReader
 * parses. That layout is a Data root holding Table elements, each with its Column definitions
 * followed by DataRow elements of Value children. Tables come in through AddTable or the TableData
 * setter, and nothing is written to disk until Write is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BrineBex.RenveTia.Objects;

namespace BrineBex.ModelEngine.DatabaseTools
{
    internal class DEXMLWriter
    {
        public TableData[] TableData
        {
            get { return tableData.ToArray(); }
            // The setter appends the given tables to those already held instead of replacing them.
            set { tableData.AddRange(value); }
        }

        private string path;
        private List<TableData> tableData = new List<TableData>();

        public DEXMLWriter(string filePath)
        {
            path = filePath;
        }

        public void AddTable(TableData data)
        { 
            tableData.Add(data);    
        }

        public bool TableExists(string name)
        {
            // Compares trimmed, lower-cased names, so " Orders" matches "orders", whereas the
            // reader's name lookups match exactly.
            foreach (TableData data in tableData)
                if (data.Name.Trim().ToLower().Equals(name.Trim().ToLower()))
                    return true;

            return false; 
        }

        public void Write()
        {
            XmlDocument dataDoc = new XmlDocument();
            XmlNode rootNode = dataDoc.CreateElement("Data");

            foreach (TableData data in tableData)
            {
                XmlNode tableNode = dataDoc.CreateElement("Table");
                XmlAttribute tableNameAtt = dataDoc.CreateAttribute("Name");
                tableNameAtt.Value = data.Name;
                tableNode.Attributes.Append(tableNameAtt);

                // Columns are written before rows, because the reader types each row value by the
                // column at the same position defined so far.
                for (int i = 0; i < data.ColumnCount; i++ )
                { 
                    XmlNode colNode = dataDoc.CreateElement("Column");
                    XmlAttribute nameAtt = dataDoc.CreateAttribute("Name");
                    XmlAttribute typeAtt = dataDoc.CreateAttribute("Type");
                    nameAtt.Value = data.ColumnNames[i];
                    // Writes the enum member name, e.g. VARCHAR, which the reader maps back
                    // ignoring case.
                    typeAtt.Value = data.ColumnTypes[i].ToString();
                    colNode.Attributes.Append(nameAtt);
                    colNode.Attributes.Append(typeAtt);
                    tableNode.AppendChild(colNode);
                }

                foreach (RowData row in data.Rows)
                {
                    XmlNode dataRowNode = dataDoc.CreateElement("DataRow");
                    for (int i = 0; i < row.Count; i++)
                    {
                        XmlNode dataValueNode = dataDoc.CreateElement("Value");
                        
                        // DBNull is written as an empty Value carrying Null="true", so the reader
                        // can tell it from an empty string; every other value is written with
                        // ToString.
                        if(!((object[])row.Items)[i].GetType().Equals(typeof(DBNull)))
                            dataValueNode.InnerText = ((object[])row.Items)[i].ToString();
                        else{
                            XmlAttribute nullAtt = dataDoc.CreateAttribute("Null");
                            nullAtt.Value = "true";
                            dataValueNode.Attributes.Append(nullAtt);
                        }

                        dataRowNode.AppendChild(dataValueNode);
                    }

                    tableNode.AppendChild(dataRowNode);
                }

                rootNode.AppendChild(tableNode);
            }

            dataDoc.AppendChild(rootNode);
            // Writes the whole document to path, replacing any existing file there.
            dataDoc.Save(path);
        }

    }
}
