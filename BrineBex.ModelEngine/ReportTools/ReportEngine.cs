/*
 * Loads a model description XML file and every report descriptor file it lists, and exposes them
 * as one report collection with lookups by index and by name. ReportEngine is a thin facade whose
 * constructor creates a ReportToolsXml, and that constructor resolves the model file location and
 * calls Read at once. All parsing and file loading therefore happens during construction, and a
 * missing file or required attribute surfaces there as an exception. Read takes the model name and
 * folder from the root element, then passes each Report entry to GetReportData, which loads the
 * referenced descriptor and builds its data sources, data sets and report parameters. Index
 * lookups return null when out of range, and name lookups compare case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BrineBex.RenveTia.Objects;

namespace BrineBex.ModelEngine.ReportTools {
    /// <summary>
    /// Every member forwards to the single reader built in the constructor, so the data reflects
    /// the files as they were when the engine was created.
    /// </summary>
    public class ReportEngine {

        #region Private Memebers
        /// <summary>
        /// Assigned only by the constructor; every property and lookup reads through it.
        /// </summary>
        private ReportToolsXml xmlReader;
        #endregion #region Private Memebers

        #region Public Memebers
        /// <summary>
        /// Gets the Path of Model to which current settings engine is connected to.
        /// </summary>
        public string ModelPath {
            // The reader appends a trailing backslash to its stored value on first access, so the
            // result always ends in one.
            get { return xmlReader.ModelPath; }
        }

        /// <summary>
        /// Gets the Name of Model to which current settings engine is connected to.
        /// </summary>
        public string ModelName {
            get { return xmlReader.ModelName; }
        }

        /// <summary>
        /// Gets collection of Report Names.
        /// </summary>
        public string[] ReportNames {
            // A new array is built on each access, in collection order, so position i here matches
            // GetReport(i).
            get { return xmlReader.ReportNames; }
        }

        /// <summary>
        /// Gets collection of Report file names, which store the status as to whether report should be visible to user or not as well as CQL to fetch report data.
        /// </summary>
        public string[] FileNames {
            // Each entry is the full descriptor path built during reading (model folder plus the
            // File attribute), not the bare File value.
            get { return xmlReader.FileNames; }
        }

        /// <summary>
        /// Gets the Reports as collection ES_R_ReportCollection.
        /// </summary>
        public ES_R_ReportCollection Reports { get { return xmlReader.Reports; } }

        /// <summary>
        /// Gets the Report, based on report index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ES_R_Report GetReport(int index) {
            // The bounds check makes negative or too-large indexes return null instead of
            // throwing.
            if (index >= 0 && index < Reports.Count) return Reports[index];
            else return null;
        }

        /// <summary>
        /// Gets the Report, by report name.
        /// </summary>
        /// <param name="report_name"></param>
        /// <returns></returns>
        public ES_R_Report GetReport(string report_name) {
            // This is a case-insensitive linear search that returns the first match, so with
            // reports named 'Sales' and 'SALES' index 0 wins. A null report_name throws
            // NullReferenceException as soon as there is at least one report.
            for (int i = 0; i < Reports.Count; i++)
                if (Reports[i].Name.ToUpper().Equals(report_name.ToUpper())) return GetReport(i);
            return null;
        }

        /// <summary>
        /// Gets the Report Name, based on report index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetReportName(int index) {
            // Returns null for an out-of-range index, the same as GetReport(int).
            return xmlReader.GetReportName(index);
        }

        /// <summary>
        /// Gets the File name of XML report descriptor, which stores the status as to whether report should be visible to user or not as well as CQL to fetch report data.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetFileName(int index) {
            return xmlReader.GetFileName(index);
        }

        /// <summary>
        /// Gets the File name of XML report descriptor, which stores the status as to whether report should be visible to user or not as well as CQL to fetch report data.
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public string GetFileName(string reportName) {
            // With duplicate names the reader returns the file of the last match, whereas
            // GetReport(string) returns the first.
            return xmlReader.GetFileName(reportName);
        }
        #endregion #region Public Memebers

        /// <summary>
        /// Constructor of Report Engine.
        /// </summary>
        /// <param name="xml_path">File path to model.xml file under Locations/[LOCATION FOLDER]/model.xml</param>
        public ReportEngine(string xml_path) {
            // Passing null reads the file named by GlobalSystemSettings.ModelFilePath. A failed
            // load anywhere, in the model file or in any listed descriptor, propagates out of this
            // constructor.
            xmlReader = new ReportToolsXml(xml_path);
        }

    }

    #region ReportToolsXml Class
    /// <summary>
    /// Holds the parsed model and report data, which Read fills once during construction.
    /// </summary>
    class ReportToolsXml {

        #region Xml Elements
        #region Private Members

        #region Private Builders
        /// <summary>
        /// Location of the model file as reported by the reader's BaseURI. Read loads from it and
        /// uses it as the base for resolving the model's Path attribute.
        /// </summary>
        private string xmlFilePath;
        private string modelname;
        private string modelpath;
        #endregion #region Private Builders

        #region [Common] Public Memebers
        public string ModelPath {
            get {
                // This getter changes the stored field, so the backslash is added only once and
                // later reads return the same string; for example, 'C:\Models\A' becomes
                // 'C:\Models\A\'.
                if (!modelpath.EndsWith("\\"))
                    modelpath += "\\";
                return modelpath;
            }
        }
        public string ModelName { get { return modelname; } }

        public string[] ReportNames {
            get {
                List<string> toret = new List<string>();
                foreach (ES_R_Report rep in reports)
                    toret.Add(rep.Name);
                return toret.ToArray();
            }
        }

        public string[] FileNames {
            get {
                List<string> toret = new List<string>();
                foreach (ES_R_Report rep in reports)
                    toret.Add(rep.Path);
                return toret.ToArray();
            }
        }

        public ES_R_ReportCollection Reports { get { return reports; } }

        public string GetReportName(int index) {
            if (index < 0 || index >= reports.Count) return null;
            else return reports[index].Name;
        }

        public string GetFileName(int index) {
            if (index < 0 || index >= reports.Count) return null;
            else return reports[index].Path;
        }

        public string GetFileName(string reportName) {
            // ind_new stays -1 when nothing matches, which gives null. The loop does not stop on a
            // match, so the last case-insensitive match is the one used. A null reportName throws
            // when there is at least one report.
            int ind_new = -1;
            for (int i = 0; i < reports.Count; i++)
                if (reports[i].Name.ToUpper().Equals(reportName.ToUpper())) ind_new = i;
            if (ind_new > -1) return GetFileName(ind_new);
            else return null;
        }
        #endregion #region [Common] Public Memebers

        #region Report Settings Data
        /// <summary>
        /// The same instance is handed out by Reports and is cleared at the start of Read.
        /// </summary>
        private ES_R_ReportCollection reports = new ES_R_ReportCollection();
        #endregion #region  Report Settings Data
        #endregion #region Private Members

        #region ReportToolsXml Class Constructor & Private functions.

        public ReportToolsXml(string path) {
            if (path == null) path = GlobalSystemSettings.ModelFilePath;
            // The reader is opened only to obtain its BaseURI and is disposed without any Read
            // call; the document itself is loaded separately in Read.
            using (XmlTextReader reader = new XmlTextReader(path)) {
                xmlFilePath = reader.BaseURI;
            }
            // Must run after xmlFilePath is set, because Read loads from it.
            Read();
        }

        private void Read() {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the document from fetching external resources, such as DTDs,
            // that the file references.
            doc.XmlResolver = null;
            doc.Load(xmlFilePath);
            XmlNode root = doc.DocumentElement;

            #region Model Data
            // Both Name and Path are required on the root element. A missing attribute throws
            // NullReferenceException here, not the descriptive exceptions used for report entries.
            // A relative Path (such as ".") is taken from the model file's folder.
            modelname = root.Attributes["Name"].Value;
            // The file's URI serves as the base, and LocalPath converts the combined URI back to a
            // local path; for a model file in C:\Models\A with Path 'Reports', modelpath becomes
            // C:\Models\A\Reports.
            modelpath = new Uri(new Uri(xmlFilePath), root.Attributes["Path"].Value).LocalPath;
            #endregion #region Model Data

            #region Report Settings Data
            // Emptying the collection first means a repeated read replaces the entries rather than
            // appending to them.
            reports.Clear();
            // Only direct children of the root are examined, with names compared
            // case-insensitively. Entries from several Reports groups all go into the one
            // collection in document order.
            foreach (XmlNode groupNode in root.ChildNodes) {
                if (groupNode.Name.ToUpper() == "REPORTS") {
                    foreach (XmlNode report in groupNode.ChildNodes) {
                        if (report.Name.ToUpper() == "REPORT") {
                            // Unlike the root attributes, a missing report attribute raises a
                            // descriptive Exception, which aborts the whole read.
                            if (report.Attributes["Name"] == null)
                                throw new Exception("Name tag is required for Report controls.");
                            if (report.Attributes["File"] == null)
                                throw new Exception("File tag is required for Report controls.");
                            string name = report.Attributes["Name"].Value;
                            string reportFile = report.Attributes["File"].Value;
                            List<string> ds2r = new List<string>();
                            #region DataSourcesToRun
                            // The text of each DataSource child becomes one entry of
                            // DataSetsToRun, in document order; a report without any such child
                            // gets an empty list.
                            foreach (XmlNode reportNode in report.ChildNodes) {
                                if (reportNode.Name.ToUpper().Equals("DATASOURCE")) {
                                    ds2r.Add(reportNode.InnerText);
                                }
                            }	// END FOR EACH ; Items in report node.
                            #endregion #region DataSourcesToRun
                            // The separator check covers a modelpath without a trailing backslash;
                            // for example, C:\Models\A\Reports and 'sales.xml' give
                            // C:\Models\A\Reports\sales.xml. The descriptor is loaded immediately,
                            // so a missing file throws from the constructor.
                            reports.Add(GetReportData(name, modelpath + (modelpath.EndsWith("\\") ? "" : "\\") + reportFile, ds2r));
                        }
                    }
                }
            }
            #endregion #region Report Settings Data

        }

        /// <summary>
        /// Fills a new ES_R_Report from three sections of the descriptor root, DataSources,
        /// DataSets and ReportParameters, and ignores any other root children. For single-valued
        /// settings, a repeated child element overwrites the earlier value, so the last one wins.
        /// </summary>
        private ES_R_Report GetReportData(string name, string filename, List<string> ds2r) {
            // in this function we will pick up the definition of 'filename' xml file, ans store its data in 'ES_R_Report' class and return 'ES_R_Report'.
            ES_R_Report rep = new ES_R_Report();
            rep.Name = name;
            rep.Path = filename;
            rep.DataSetsToRun = ds2r;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);
            XmlNode root = doc.DocumentElement;
            foreach (XmlNode node in root.ChildNodes) {
                if (node.Name.ToUpper().Equals("DATASOURCES")) {
                    foreach (XmlNode ds in node.ChildNodes) {
                        if (ds.Name.ToUpper().Equals("DATASOURCE")) {
                            ES_R_DataSource ds_wrapper = new ES_R_DataSource();
                            // The Name attribute is optional here; when it is absent, the wrapper
                            // keeps the default of ES_R_DataSource.
                            if (ds.Attributes["Name"] != null) ds_wrapper.Name = ds.Attributes["Name"].Value;
                            foreach (XmlNode dssub in ds.ChildNodes) {
                                if (dssub.Name.ToUpper().Equals("CONNECTIONPROPERTIES")) {
                                    foreach (XmlNode cpnode in dssub.ChildNodes) {
                                        if (cpnode.Name.ToUpper().Equals("DATAPROVIDER")) {
                                            ds_wrapper.Data_Provider = cpnode.InnerText;
                                        } else if (cpnode.Name.ToUpper().Equals("CONNECTSTRING")) {
                                            // The raw connect string text is passed to
                                            // LoadConnectionString, which does any further
                                            // handling.
                                            ds_wrapper.LoadConnectionString(cpnode.InnerText);
                                        }
                                    }
                                }
                            }
                            rep.DataSources.Add(ds_wrapper);
                        }
                    }
                } else if (node.Name.ToUpper().Equals("DATASETS")) {
                    foreach (XmlNode ds in node.ChildNodes) {
                        if (ds.Name.ToUpper().Equals("DATASET")) {
                            ES_R_DataSet ds_wrapper = new ES_R_DataSet();
                            if (ds.Attributes["Name"] != null) ds_wrapper.Name = ds.Attributes["Name"].Value;
                            foreach (XmlNode dssub in ds.ChildNodes) {
                                if (dssub.Name.ToUpper().Equals("FIELDS")) {
                                    foreach (XmlNode fieldnode in dssub.ChildNodes) {
                                        if (fieldnode.Name.ToUpper().Equals("FIELD")) {
                                            ES_R_DataField newdataField = new ES_R_DataField();
                                            // A missing Name attribute becomes an empty string
                                            // rather than null, as with query and report
                                            // parameters below.
                                            newdataField.Name = fieldnode.Attributes["Name"] == null ? "" : fieldnode.Attributes["Name"].Value;
                                            foreach (XmlNode field_sub_node in fieldnode.ChildNodes) {
                                                if (field_sub_node.Name.ToUpper().Equals("DATAFIELD")) {
                                                    newdataField.DataField = field_sub_node.InnerText;
                                                } else if (field_sub_node.Name.ToUpper().Equals("RD:TYPENAME")) {
                                                    // The match is made on the uppercased qualified
                                                    // name, so only the literal prefix 'rd' is
                                                    // recognised. The type text is mapped by the same
                                                    // GetType used for the DataType of report
                                                    // parameters.
                                                    newdataField.Type = ES_R_ReportParameter.GetType(field_sub_node.InnerText);
                                                }
                                            }
                                            ds_wrapper.Fields.Add(newdataField);
                                        }
                                    }
                                } else if (dssub.Name.ToUpper().Equals("QUERY")) {
                                    foreach (XmlNode node_query in dssub.ChildNodes) {
                                        if (node_query.Name.ToUpper().Equals("DATASOURCENAME")) {
                                            ds_wrapper.DataSourceName = node_query.InnerText;
                                        } else if (node_query.Name.ToUpper().Equals("COMMANDTEXT")) {
                                            ds_wrapper.CommandText = node_query.InnerText;
                                        } else if (node_query.Name.ToUpper().Equals("QUERYPARAMETERS")) {
                                            foreach (XmlNode node_query_param in node_query.ChildNodes) {
                                                if (node_query_param.Name.ToUpper().Equals("QUERYPARAMETER")) {
                                                    ES_R_QueryParameter qp = new ES_R_QueryParameter();
                                                    qp.Name = node_query_param.Attributes["Name"] == null ? "" : node_query_param.Attributes["Name"].Value;
                                                    // If several Value children exist, the text of the
                                                    // last one is kept.
                                                    foreach (XmlNode param_sub_node in node_query_param.ChildNodes)
                                                        if (param_sub_node.Name.ToUpper().Equals("VALUE")) qp.Value = param_sub_node.InnerText;
                                                    ds_wrapper.Parameters.Add(qp);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            rep.DataSets.Add(ds_wrapper);
                        }
                    }
                } else if (node.Name.ToUpper().Equals("REPORTPARAMETERS")) {
                    foreach (XmlNode ds in node.ChildNodes) {
                        if (ds.Name.ToUpper().Equals("REPORTPARAMETER")) {
                            ES_R_ReportParameter ds_wrapper = new ES_R_ReportParameter();
                            ds_wrapper.Name = ds.Attributes["Name"] == null ? "" : ds.Attributes["Name"].Value;
                            foreach (XmlNode dssub in ds.ChildNodes) {
                                if (dssub.Name.ToUpper().Equals("DATATYPE")) {
                                    ds_wrapper.Type = ES_R_ReportParameter.GetType(dssub.InnerText);
                                } else if (dssub.Name.ToUpper().Equals("PROMPT")) {
                                    ds_wrapper.Prompt = dssub.InnerText;
                                } else if (dssub.Name.ToUpper().Equals("NULLABLE")) {
                                    // Only text equal to 'true', ignoring case, sets true: 'True'
                                    // gives true, while '1', 'yes' or ' true' with spaces gives
                                    // false.
                                    ds_wrapper.Nullable = dssub.InnerText.ToLower().Equals("true") ? true : false;
                                } else if (dssub.Name.ToUpper().Equals("ALLOWBLANK")) {
                                    ds_wrapper.AllowBlank = dssub.InnerText.ToLower().Equals("true") ? true : false;
                                } else if (dssub.Name.ToUpper().Equals("VALIDVALUES")) {
                                    foreach (XmlNode validsub in dssub.ChildNodes) {
                                        if (validsub.Name.ToUpper().Equals("DATASETREFERENCE")) {
                                            // Only a DataSetReference under ValidValues sets
                                            // ParameterType; all other parameters keep the default
                                            // value of ES_R_ReportParameter.
                                            ds_wrapper.ParameterType = ES_R_ParameterTypes.ParameterList;
                                            foreach (XmlNode valuesub in validsub.ChildNodes) {
                                                if (valuesub.Name.ToUpper().Equals("DATASETNAME")) {
                                                    ds_wrapper.Dataset_Name = valuesub.InnerText;
                                                } else if (valuesub.Name.ToUpper().Equals("VALUEFIELD")) {
                                                    ds_wrapper.Dataset_ValueField = valuesub.InnerText;
                                                } else if (valuesub.Name.ToUpper().Equals("LABELFIELD")) {
                                                    ds_wrapper.Dataset_LabelField = valuesub.InnerText;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            rep.ReportParameters.Add(ds_wrapper);
                        }
                    }
                }
            }
            // The report is returned even when none of the three sections exist, in which case
            // only Name, Path and DataSetsToRun are set.
            return rep;
        }
        #endregion #region ReportToolsXml Class Constructor & Private functions.
        #endregion #region Xml Elements

    }
    #endregion #region ReportToolsXml Class

}
