/*
 * Drives a model's forms: it loads the model through FormToolsXml, compiles the forms' C# source
 * files into a DLL in the model folder with the CodeDOM C# compiler, and creates UserControls from
 * that assembly by type name. compiledAssembly is set by a successful compile or by
 * LoadExistingAssembly, and every LoadControl overload throws until one of them has run;
 * SetXMLPath resets it. Edits to form definitions pass through to FormToolsXml and reach the file
 * only via SaveModelFile or SetAllFormsAsCompiled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
using System.IO;

namespace BrineBex.ModelEngine.FormTools
{
    public class FormEngine
    {
        /// <summary>
        /// Model file reader and writer; SetXMLPath replaces it wholesale.
        /// </summary>
        private FormToolsXml xmlFtObj;
        private AppDomain genforms;
        private String xmlPath;

        /// <summary>
        /// Assembly that LoadControl creates controls from; null until CompileFormFile succeeds or
        /// LoadExistingAssembly finds or loads the model's DLL.
        /// </summary>
        System.Reflection.Assembly compiledAssembly;

        public string ModelName
        {
            get { return xmlFtObj.ModelName; }
        }

        public string ModelPath
        {
            get { return xmlFtObj.ModelPath; }
        }

        /// <summary>
        /// The model is loaded before the SQL connection string is set, so a bad model file throws
        /// before the connection is configured.
        /// </summary>
        public FormEngine(String xmlPath)
        {
            SetXMLPath(xmlPath);
            GlobalObjectsSQL.SetConnectionString();
        }

        public void SetXMLPath(String xmlPath)
        {
            this.xmlPath = xmlPath;
            // Replaces the whole in-memory model from the new file, dropping any unsaved edits and
            // the previous model's assembly.
            xmlFtObj = new FormToolsXml(xmlPath);
            compiledAssembly = null;
        }

        public FormDefinition[] FormDefinitions
        {
            get { return this.xmlFtObj.FormDefinitions; }
            set { this.xmlFtObj.FormDefinitions = value; }
        }

        public void SetFormDefinitions()
        {
            
        }

        public void ReplaceFormDefinitionByFolderName(FormDefinition value, String name)
        {
            xmlFtObj.ReplaceFormDefinitionByFolderName(value, name);
        }

        public void AddFormDefinition(FormDefinition value)
        {
            xmlFtObj.AddFormDefinition(value);
        }

        /// <summary>
        /// Compares folder names trimmed and lower-cased, so " Sales " matches "sales"; returns the
        /// first match or null.
        /// </summary>
        public FormDefinition GetDefinitionByFolderName(String name)
        {
            foreach (FormDefinition fdef in FormDefinitions)
                if (fdef.Folder.Trim().ToLower().Equals(name.Trim().ToLower()))
                    return fdef;
            return null;
        }

        public void SaveModelFile()
        {
            xmlFtObj.SaveFile();
        }
        
        public UserControl LoadControl(String typeName)
        {
            if (compiledAssembly == null)
                throw new NullReferenceException("No Assemblies have been compiled");
            // Generated controls must live in the BrineBex.GeneratedForms namespace. If no type
            // has that name, GetType returns null and CreateInstance throws ArgumentNullException.
            return LoadControl(compiledAssembly.GetType("BrineBex.GeneratedForms." + typeName));
        }

        public UserControl LoadControl(String typeName, object[] data)
        {
            if (compiledAssembly == null)
                throw new NullReferenceException("No Assemblies have been compiled");
            return LoadControl(compiledAssembly.GetType("BrineBex.GeneratedForms." + typeName), data);
        }

        /// <summary>
        /// The compiledAssembly check applies even though controlType is passed in directly. The as
        /// cast gives null when the created object is not a UserControl.
        /// </summary>
        public UserControl LoadControl(Type controlType)
        {
            if (compiledAssembly == null)
                throw new NullReferenceException("No Assemblies have been compiled");
            return Activator.CreateInstance(controlType) as UserControl;
        }

        /// <summary>
        /// Activator picks the constructor whose parameters fit the types of data's elements and
        /// throws MissingMethodException when none fits.
        /// </summary>
        public UserControl LoadControl(Type controlType, object[] data)
        {
            if (compiledAssembly == null)
                throw new NullReferenceException("No Assemblies have been compiled");
            return Activator.CreateInstance(controlType, data) as UserControl;
        }

        public void CompileNewAssembly()
        {
            CompileFormFile();
        }

        public void LoadExistingAssembly()
        {
            // AssemblyName is set only by a successful compile or read from the Forms element's
            // Assembly attribute.
            // A model whose forms were never compiled compiles them now and records the assembly.
            if (xmlFtObj.AssemblyName == null)
            {
                CompileNewAssembly();
                SaveModelFile();
            }
            // A failed compile leaves AssemblyName null, so this throws after the compiler errors
            // have been shown and the model saved.
            if (xmlFtObj.AssemblyName == null)
                throw new Exception("AssemblyName not found");

            // Prefers an already loaded assembly whose manifest module has the recorded file name;
            // when several match, the last one found wins.
            List<System.Reflection.Assembly> aslist = new List<System.Reflection.Assembly>();
            aslist.AddRange(AppDomain.CurrentDomain.GetAssemblies());
            foreach(System.Reflection.Assembly ass in aslist){
                if(ass.ManifestModule.Name == xmlFtObj.AssemblyName)
                    compiledAssembly = ass;
                            }

            // Otherwise the DLL is loaded from the model folder; Assembly.LoadFile needs an
            // absolute path, which ModelPath gets from GetFullPath in FormToolsXml.
            if(compiledAssembly == null)
            compiledAssembly = System.Reflection.Assembly.LoadFile(xmlFtObj.ModelPath + xmlFtObj.AssemblyName);
        }

        /// <summary>
        /// Only definitions with a non-empty FilePath are compiled; compiled-only entries add
        /// nothing. Resources and compile parameters are pooled across all forms with duplicates
        /// dropped.
        /// </summary>
        private void CompileFormFile()
        {
            List<String> files = new List<string>();
            List<String> parameters = new List<string>();
            List<String> res = new List<string>();

            foreach (FormDefinition fdef in xmlFtObj.FormDefinitions)
                if (!(fdef.FilePath == null || fdef.FilePath == ""))
                {
                    foreach (String r in fdef.Resources)
                        if (!res.Contains(r))
                        {
                            res.Add(r);
                        }
                    // FilePath is taken relative to the model file's folder; Path.Combine returns
                    // FilePath unchanged when it is already rooted.
                    files.Add(Path.Combine(Path.GetDirectoryName(new Uri(xmlFtObj.XmlFilePath).LocalPath), fdef.FilePath));
                    foreach (String p in fdef.CompileParameters)
                    {
                        // An assembly that stands beside the program is referenced by its full path.
                        String r = File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p)) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p) : p;
                        if (!parameters.Contains(r))
                            parameters.Add(r);
                    }
                }

            Microsoft.CSharp.CSharpCodeProvider prov = new Microsoft.CSharp.CSharpCodeProvider();
            // The compile parameters become the list of assemblies the compilation references.
            System.CodeDom.Compiler.CompilerParameters cp = new System.CodeDom.Compiler.CompilerParameters(parameters.ToArray());
            cp.GenerateInMemory = false;
            // Output name is "<ModelPath>BrineBex.GeneratedForms.<ModelName>.dll". For example,
            // model "Sales" produces BrineBex.GeneratedForms.Sales.dll. LoadExistingAssembly looks
            // up this same name.
            cp.OutputAssembly = xmlFtObj.ModelPath + "BrineBex.GeneratedForms." + xmlFtObj.ModelName + ".dll";
            cp.TempFiles.KeepFiles = false;
            // Any compiler warning fails the build.
            cp.TreatWarningsAsErrors = true;
            cp.IncludeDebugInformation = true;

            foreach (String s in res.ToArray())
                cp.EmbeddedResources.Add(s);

            System.CodeDom.Compiler.CompilerResults cr = prov.CompileAssemblyFromFile(cp, files.ToArray());

            String errors;
            // On failure the errors are shown in one message, one line each such as "File: X.cs;
            // Line (12) - text", and neither compiledAssembly nor AssemblyName changes; no
            // exception is thrown here.
            if (cr.Errors.HasErrors)
            {
                errors = "";
                foreach (System.CodeDom.Compiler.CompilerError s in cr.Errors)
                    errors += "File: " + s.FileName + "; Line (" + s.Line + ") - " + s.ErrorText + "\n";
                MessageBox.Show(errors);
            }
            else
            {
                this.compiledAssembly = cr.CompiledAssembly;

                // Records the file name only, without the folder, which is the form
                // LoadExistingAssembly compares with ManifestModule.Name; it reaches the file only
                // when the model is saved.
                xmlFtObj.AssemblyName = "BrineBex.GeneratedForms." + xmlFtObj.ModelName + ".dll";
            }
        }

        /// <summary>
        /// Rebuilds every definition from just its Name and Folder, the same two-argument form
        /// DoCompiledRead builds for Compiled entries, so source paths, compile parameters and
        /// resources are dropped, then saves at once.
        /// </summary>
        public void SetAllFormsAsCompiled()
        {
            List<FormDefinition> l = new List<FormDefinition>();
            foreach (FormDefinition f in xmlFtObj.FormDefinitions)
                l.Add(new FormDefinition(f.Name, f.Folder));

            xmlFtObj.FormDefinitions = l.ToArray();
            xmlFtObj.SaveFile();
        }
    }
}
