/*
 * Builds, through CodeDOM, the C# source of a UserControl that holds one DataGridView and writes
 * that source to a file named after the class. Callers create the generator, add columns and
 * optional combo-box lookups, then call WriteSourceCode. The add methods only queue field
 * declarations, creation statements and setup statements in shared lists. WriteSourceCode turns
 * those lists into the generated constructors, InitializeComponent, Save and change-tracking
 * members. The order in which columns are added becomes the cell order that both the loading
 * constructor and Save use, so the generated tab reads and returns rows as object arrays in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Windows.Forms;
using Microsoft.CSharp;
using System.IO;
using BrineBex.RenveTia.Objects;
using System.CodeDom.Compiler;

namespace BrineBex.ModelEngine.FormTools
{
    /// <summary>
    /// The output file is opened when an instance is constructed and closed in WriteSourceCode, so
    /// one instance yields one generated class.
    /// </summary>
    public class TabGenerator
    {
        #region Variables

        /// <summary>
        /// Serves as the generated type's name and as the stem of the output file name, and is
        /// passed on to the FormDefinition.
        /// </summary>
        String classname;
        /// <summary>
        /// Becomes the generated control's Name and is passed to the FormDefinition.
        /// </summary>
        String foldername;
        /// <summary>
        /// Opened in the constructor and closed by WriteSourceCode after the code is generated into
        /// it.
        /// </summary>
        TextWriter writer = null;

        // Component Statements
        List<CodeStatement> init_component = new List<CodeStatement>();
        /// <summary>
        /// These setup statements go into InitializeComponent after the grid's own properties:
        /// comment banners, Name and HeaderText, plus Visible and ReadOnly for id columns.
        /// init_component holds only the object creations, which run first.
        /// </summary>
        List<CodeStatement> setup_component = new List<CodeStatement>();
        
        // Column List
        List<String> column_list = new List<string>();

        // Output
        CodeCompileUnit cu = new CodeCompileUnit();
        /// <summary>
        /// Imports from AddImport are attached to this namespace, and WriteSourceCode adds the
        /// single generated type to it just before generation.
        /// </summary>
        CodeNamespace cn = new CodeNamespace("BrineBex.GeneratedForms");

        /// <summary>
        /// Members[0] of this declaration must stay the parameterless constructor added first,
        /// because AddDefaultValues casts that entry to CodeConstructor to append calls to it.
        /// </summary>
        CodeTypeDeclaration ctd = null;
        int tabindex = 0;

        #endregion

        #region Public Methods

        /// <summary>
        /// Creating the StreamWriter with append set to false truncates any existing
        /// &lt;classname&gt;_Form.cs in the system folder at once, before anything is generated. A
        /// backslash is inserted only when the folder path lacks one. The parameterless constructor
        /// built here is the first member added, so it sits at Members[0].
        /// </summary>
        public TabGenerator(String classname, String foldername)
        {

            //Set Class Name
            this.classname = classname;
            this.foldername = foldername;

            //Intialize the writer
            writer = new StreamWriter(GlobalSystemSettings.SystemFolderPath + ( GlobalSystemSettings.SystemFolderPath.EndsWith("\\") ? "" : "\\") + classname + "_Form.cs", false);
            
            //Set up Class Name
            ctd = new CodeTypeDeclaration(classname);
            // CodeDOM emits both types in the base list, and a C# class can have only one base
            // class, so the generated class compiles only if GeneratedTab is an interface.
            ctd.BaseTypes.Add(new CodeTypeReference(typeof(UserControl)));
            ctd.BaseTypes.Add(new CodeTypeReference(typeof(GeneratedTab)));

            //Initialize Namespace and Imports
            AddImport("System");
            AddImport("System.Windows.Forms");
            AddImport("System.Drawing");
            AddImport("BrineBex.RenveTia.Objects");

            //Initialize Constructor Method

            CodeConstructor cc = new CodeConstructor();
            cc.Attributes = MemberAttributes.Public;

            //Fill With Initialize Method
            cc.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "InitializeComponent"));

            //Add to Class
            ctd.Members.Add(cc);
        }

        /// <summary>
        /// Has effect only if called before WriteSourceCode, which generates the namespace with the
        /// imports added up to that point.
        /// </summary>
        public void AddImport(String namespace_value)
        {
            cn.Imports.Add(new CodeNamespaceImport(namespace_value));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the public constructor that takes an array of rows and fills the grid from it;
        /// each row is itself an object[] of cell values in column_list order.
        /// </summary>
        private void AddConstructor_LoadValues()
        {
            //Initialize Constructor Method
            CodeConstructor cc = new CodeConstructor();

            //Add Values parameter
            cc.Parameters.Add(new CodeParameterDeclarationExpression(typeof(object[]), "array"));
            cc.Attributes = MemberAttributes.Public;            
            // An empty snippet as the only chained argument makes the C# generator emit ":
            // this()". That way InitializeComponent and any AddDefaultValues_ loaders run before
            // rows are added. With no chained arguments, no chain would be emitted and
            // _dataGridView would still be null.
            cc.ChainedConstructorArgs.Add(new CodeSnippetExpression(""));
            // Counts the columns so each generated assignment targets the cell with the same index
            // as the data element; for example, the third column added reads data[2] into
            // Cells[2].
            int columncounter = 0;

            //Fill Method
            List<CodeStatement> loop_statments = new List<CodeStatement>();

            // Each array element is cast to object[], so an element of any other type throws
            // InvalidCastException in the generated code.
            loop_statments.Add(new CodeVariableDeclarationStatement(typeof(object[]), "data", new CodeCastExpression(typeof(object[]), new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("array"), new CodeVariableReferenceExpression("i")))));
            // Rows.Add() appends one empty row. InitializeComponent sets AllowUserToAddRows to
            // false, so there is no trailing new-row line and the appended row is Rows[i].
            loop_statments.Add(new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "Rows"), "Add")));

            foreach (String column in column_list.ToArray())
            {
                // Values are stored as strings from ToString. A null element therefore throws, and
                // so does a data array shorter than the column count. With two columns and three
                // rows, the loop makes three Rows.Add calls and six cell assignments.
                loop_statments.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeArrayIndexerExpression(new CodePropertyReferenceExpression(new CodeArrayIndexerExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "Rows"), new CodeVariableReferenceExpression("i")), "Cells"), new CodePrimitiveExpression(columncounter)), "Value"), new CodeMethodInvokeExpression(new CodeArrayIndexerExpression( new CodeVariableReferenceExpression("data"),new CodePrimitiveExpression(columncounter)),"ToString")));
                columncounter++;
            }
            // The loop is generated as for (int i = 0; i < array.Length; i = i + 1); the
            // statements built above refer to i only by its name.
            cc.Statements.Add(new CodeIterationStatement(
                 new CodeVariableDeclarationStatement(typeof(int), "i", new CodePrimitiveExpression(0)),
                 new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan, new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("array"), "Length")),
                 new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))),
                 loop_statments.ToArray()));
            // Adding the rows fired the change event, so a freshly loaded tab has no changes
            cc.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("changesMade"), new CodePrimitiveExpression(false)));


            //Add to Class
            ctd.Members.Add(cc);

        }
        /// <summary>
        /// Generates a public Save method that returns the grid's rows, each an object[] of its
        /// cell values in column order, for the host form to write; and ChangesPending, which
        /// reports any cell edited since the tab was loaded or last saved.
        /// </summary>
        private void AddSaveMethod()
        {
            CodeMemberMethod cmm = new CodeMemberMethod();
            cmm.Name = "Save";
            cmm.ReturnType = new CodeTypeReference(typeof(object[]));
            cmm.Attributes = MemberAttributes.Public;
            // EndEdit commits any cell still being edited, so its value is in Cells before the
            // copy. Any CellValueChanged this raises is cancelled by the reset to false further
            // down.
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("_dataGridView"), "EndEdit"));
            // The result array is sized from Rows.Count; with no rows the loop never runs and an
            // empty array is returned.
            cmm.Statements.Add(new CodeVariableDeclarationStatement(typeof(object[]), "rows", new CodeArrayCreateExpression(typeof(object), new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "Rows"), "Count"))));
            List<CodeExpression> cells = new List<CodeExpression>();
            // The cell expressions are built once, all using the generated variable i. Each pass
            // therefore creates new object[] { Rows[i].Cells[0].Value, Rows[i].Cells[1].Value, ...
            // } with one entry per column in add order.
            for (int i = 0; i < column_list.Count; i++)
                cells.Add(new CodePropertyReferenceExpression(new CodeArrayIndexerExpression(new CodePropertyReferenceExpression(new CodeArrayIndexerExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "Rows"), new CodeVariableReferenceExpression("i")), "Cells"), new CodePrimitiveExpression(i)), "Value"));
            cmm.Statements.Add(new CodeIterationStatement(
                 new CodeVariableDeclarationStatement(typeof(int), "i", new CodePrimitiveExpression(0)),
                 new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan, new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("rows"), "Length")),
                 new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))),
                 new CodeAssignStatement(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("rows"), new CodeVariableReferenceExpression("i")), new CodeArrayCreateExpression(typeof(object), cells.ToArray()))));
            // Clearing the flag here means ChangesPending reports false right after a save, until
            // another cell changes.
            cmm.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("changesMade"), new CodePrimitiveExpression(false)));
            cmm.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("rows")));
            
            ctd.Members.Add(cmm);

            // A tab built with no rows counts as changed, as the hand-written tabs do
            CodeMemberField changesmade = new CodeMemberField(typeof(bool), "changesMade");
            changesmade.InitExpression = new CodePrimitiveExpression(true);
            ctd.Members.Add(changesmade);
            // GenericItem_Changed is attached to CellValueChanged in InitializeComponent. Its
            // (object, EventArgs) signature is accepted for DataGridViewCellEventHandler because a
            // method group may take a more general reference parameter type.
            cmm = new CodeMemberMethod();
            cmm.Name = "GenericItem_Changed";
            cmm.ReturnType = new CodeTypeReference(typeof(void));
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(typeof(object), "sender"));
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(typeof(EventArgs), "e"));
            cmm.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("changesMade"), new CodePrimitiveExpression(true)));
            ctd.Members.Add(cmm);
            cmm = new CodeMemberMethod();
            cmm.Name = "ChangesPending";
            cmm.ReturnType = new CodeTypeReference(typeof(bool));
            cmm.Attributes = MemberAttributes.Public;
            cmm.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("changesMade")));
            ctd.Members.Add(cmm);
        }
        /// <summary>
        /// Call this once, after every AddColumn_ and AddDefaultValues call. The three builders
        /// read column_list and the statement lists as they stand here, and the writer is closed at
        /// the end.
        /// </summary>
        public FormDefinition WriteSourceCode()
        {
            // These members are appended after the column fields and loader methods, so the
            // generated class lists the loading constructor, then InitializeComponent, then Save
            // and the change tracking.
            AddConstructor_LoadValues();
            AddMethod_InitializeComponent();
            AddSaveMethod();

            cn.Types.Add(ctd);
            cu.Namespaces.Add(cn);

            //Write Out
            CSharpCodeProvider provider = new CSharpCodeProvider();
            CodeGeneratorOptions option = new CodeGeneratorOptions();
            
            provider.GenerateCodeFromCompileUnit(cu, writer, option);
            // Closing the writer flushes the generated text to the file.
            writer.Close();
            
            //Create Form Definition
            FormDefinition fd = new FormDefinition(classname, foldername, GlobalSystemSettings.SystemFolderPath + ( GlobalSystemSettings.SystemFolderPath.EndsWith("\\") ? "" : "\\") + classname + "_Form.cs", new String[] { "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "BrineBex.RenveTia.dll" }, new String[] { });

            // The returned definition carries the same path the writer used. It also lists the
            // System, System.Drawing and System.Windows.Forms assemblies for the generated
            // imports, plus BrineBex.RenveTia.dll.
            return fd;
        }
        /// <summary>
        /// Generates InitializeComponent in designer style. All columns and then the grid are
        /// created, and layout is suspended. The grid is configured, and the columns are added with
        /// one AddRange in column_list order. CellValueChanged is wired to GenericItem_Changed, and
        /// the queued column setup runs. Finally the grid is docked into the 750 by 600 control
        /// named after foldername, and layout resumes. Because the handler is attached here, every
        /// later cell change sets changesMade, including changes made by the loading constructor.
        /// </summary>
        private void AddMethod_InitializeComponent()
        {
            CodeMemberMethod cmm = new CodeMemberMethod();
            cmm.Name = "InitializeComponent";
            cmm.ReturnType = new CodeTypeReference(typeof(void));

            //Add Member Variable
            ctd.Members.Add(new CodeMemberField(typeof(DataGridView), "_dataGridView"));
            init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("_dataGridView"), new CodeObjectCreateExpression(typeof(DataGridView))));


            cmm.Statements.AddRange(init_component.ToArray());

            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "SuspendLayout"));

            cmm.Statements.Add(new CodeCommentStatement(""));
            cmm.Statements.Add(new CodeCommentStatement("_dataGridView"));
            cmm.Statements.Add(new CodeCommentStatement(""));

            //Main Parameters for the form
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "ColumnHeadersHeightSizeMode"), new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(DataGridViewColumnHeadersHeightSizeMode)),"AutoSize")));

            List<CodeExpression> columnparams = new List<CodeExpression>();

            foreach (String columnname in column_list)
            {
                columnparams.Add(new CodeVariableReferenceExpression(columnname));
            }
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "Columns"), "AddRange", new CodeArrayCreateExpression(typeof(DataGridViewColumn), columnparams.ToArray())));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "Dock"), new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(DockStyle)),"Fill")));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "Name"), new CodePrimitiveExpression("_dataGridView")));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "AutoSize"), new CodePrimitiveExpression(true)));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "TabIndex"), new CodePrimitiveExpression(0)));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "AllowUserToAddRows"), new CodePrimitiveExpression(false)));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "AllowUserToDeleteRows"), new CodePrimitiveExpression(false)));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_dataGridView"), "AutoSizeColumnsMode"), new CodePropertyReferenceExpression(new CodeTypeReferenceExpression(typeof(DataGridViewAutoSizeColumnsMode)),"Fill")));
            cmm.Statements.Add(new CodeAttachEventStatement(new CodeVariableReferenceExpression("_dataGridView"), "CellValueChanged", new CodeDelegateCreateExpression(new CodeTypeReference(typeof(DataGridViewCellEventHandler)), new CodeThisReferenceExpression(), "GenericItem_Changed")));
            cmm.Statements.AddRange(setup_component.ToArray());
            cmm.Statements.Add(new CodeCommentStatement(""));
            cmm.Statements.Add(new CodeCommentStatement(classname));
            cmm.Statements.Add(new CodeCommentStatement(""));
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "Controls"),"Add",new CodeVariableReferenceExpression("_dataGridView")));
            cmm.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "Name"), new CodePrimitiveExpression(foldername)));
            cmm.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "Size"), new CodeObjectCreateExpression(typeof(System.Drawing.Size), new CodePrimitiveExpression(750), new CodePrimitiveExpression(600))));
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "ResumeLayout", new CodePrimitiveExpression(false)));
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "PerformLayout"));


            ctd.Members.Add(cmm);
        }
        
        /// <summary>
        /// Adds an editable text column whose field is tbcol_ plus name, so name must form a valid
        /// identifier; the header shows name unchanged. Adding the same name twice gives two fields
        /// with one name.
        /// </summary>
        public void AddColumn_TextBox(String name)
        {
            //Add Member Variable
            ctd.Members.Add(new CodeMemberField(typeof(DataGridViewTextBoxColumn), "tbcol_"+name));
            init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("tbcol_" + name), new CodeObjectCreateExpression(typeof(DataGridViewTextBoxColumn))));

            setup_component.Add(new CodeCommentStatement(""));
            setup_component.Add(new CodeCommentStatement("tbcol_" + name));
            setup_component.Add(new CodeCommentStatement(""));
            // The field name's position in column_list is its cell index in the loading
            // constructor and in Save.
            column_list.Add("tbcol_" + name);
            setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tbcol_" + name), "Name"), new CodePrimitiveExpression("tbcol_" + name)));
            setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tbcol_" + name), "HeaderText"), new CodePrimitiveExpression(name)));
        }
        /// <summary>
        /// Follows the same pattern with a check-box column under the chkbcol_ prefix. The loading
        /// constructor still assigns this column the string from ToString.
        /// </summary>
        public void AddColumn_CheckBox(String name)
        {
            //Add Member Variable
            ctd.Members.Add(new CodeMemberField(typeof(DataGridViewCheckBoxColumn), "chkbcol_" + name));
            init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("chkbcol_" + name), new CodeObjectCreateExpression(typeof(DataGridViewCheckBoxColumn))));


            setup_component.Add(new CodeCommentStatement(""));
            setup_component.Add(new CodeCommentStatement("chkbcol_" + name));
            setup_component.Add(new CodeCommentStatement(""));
            column_list.Add("chkbcol_" + name);
            setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("chkbcol_" + name), "Name"), new CodePrimitiveExpression("chkbcol_" + name)));
            setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("chkbcol_" + name), "HeaderText"), new CodePrimitiveExpression(name)));

        }
        /// <summary>
        /// Follows the same pattern with the cbcol_ prefix. AddDefaultValues fills this column's
        /// items and must be given the same name, since its generated loader refers to cbcol_ plus
        /// name.
        /// </summary>
        public void AddColumn_Combobox(String name)
        {
            //Add Member Variable
            ctd.Members.Add(new CodeMemberField(typeof(DataGridViewComboBoxColumn), "cbcol_" + name));
            init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("cbcol_" + name), new CodeObjectCreateExpression(typeof(DataGridViewComboBoxColumn))));


            setup_component.Add(new CodeCommentStatement(""));
            setup_component.Add(new CodeCommentStatement("cbcol_" + name));
            setup_component.Add(new CodeCommentStatement(""));
            column_list.Add("cbcol_" + name);
            setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cbcol_" + name), "Name"), new CodePrimitiveExpression("cbcol_" + name)));
            setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cbcol_" + name), "HeaderText"), new CodePrimitiveExpression(name)));

        }
        /// <summary>
        /// Adds a hidden, read-only text column under the idcol_ prefix. Its values are still
        /// loaded and returned by Save at its column index, but the column cannot be seen or edited
        /// in the grid.
        /// </summary>
        public void AddColumn_Id(String name)
        {
            //Add Member Variable
            ctd.Members.Add(new CodeMemberField(typeof(DataGridViewTextBoxColumn), "idcol_" + name));
            init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("idcol_" + name), new CodeObjectCreateExpression(typeof(DataGridViewTextBoxColumn))));


            setup_component.Add(new CodeCommentStatement(""));
            setup_component.Add(new CodeCommentStatement("idcol_" + name));
            setup_component.Add(new CodeCommentStatement(""));
            column_list.Add("idcol_" + name);
            setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("idcol_" + name), "Name"), new CodePrimitiveExpression("idcol_" + name)));
            setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("idcol_" + name), "HeaderText"), new CodePrimitiveExpression(name)));
            setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("idcol_" + name), "Visible"), new CodePrimitiveExpression(false)));
            setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("idcol_" + name), "ReadOnly"), new CodePrimitiveExpression(true)));
        }
        /// <summary>
        /// Generates a method AddDefaultValues_&lt;name&gt; that fills cbcol_&lt;name&gt; from
        /// foreigntable, and queues a call to it in the parameterless constructor. That call comes
        /// after InitializeComponent, so the column exists when it runs. Loaders run in the order
        /// AddDefaultValues was called.
        /// </summary>
        public void AddDefaultValues(String name, String foreigntable, String display, String value)
        {
            CodeMemberMethod cmm = new CodeMemberMethod();
            cmm.Name = "AddDefaultValues_" + name;
            cmm.ReturnType = new CodeTypeReference(typeof(void));

            //Add InvocationStatement

            CodeConstructor cc = ((CodeConstructor)ctd.Members[0]);

            // The cast fails if any member other than the first constructor was inserted at index
            // 0.
            cc.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "AddDefaultValues_" + name));

            ctd.Members[0] = cc;
            // The generated code asks GlobalObjectsSQL.ExecuteSingleTableRead for the display and
            // value fields of foreigntable, with an empty third argument, and treats the result as
            // an array of rows.
            cmm.Statements.Add(new CodeVariableDeclarationStatement(typeof(Object[]), "returndata", new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("GlobalObjectsSQL"), "ExecuteSingleTableRead", new CodeArrayCreateExpression(typeof(string), new CodePrimitiveExpression(display), new CodePrimitiveExpression(value)), new CodePrimitiveExpression(foreigntable), new CodePrimitiveExpression(""))));
            // Items are cleared before refilling, so the column holds only the rows from this
            // query.
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cbcol_" + name), "Items"), "Clear"));
       
            List<CodeStatement> loop_statments = new List<CodeStatement>();
            loop_statments.Add(new CodeVariableDeclarationStatement(typeof(Object[]), "data", new CodeCastExpression(typeof(object[]), new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("returndata"), new CodeVariableReferenceExpression("i")))));
            // Each row becomes a DisplayValueObject built from data[0] as text and from data[1]
            // cast to Guid and then turned into text. The second field must therefore come back as
            // a Guid, or the generated cast throws.
            loop_statments.Add(new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cbcol_" + name), "Items"), "Add", new CodeObjectCreateExpression(typeof(DisplayValueObject), new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("data"), new CodePrimitiveExpression(0)), "ToString"), new CodeMethodInvokeExpression(new CodeCastExpression(typeof(System.Guid),new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("data"), new CodePrimitiveExpression(1))),"ToString") ))));
  
            cmm.Statements.Add(new CodeIterationStatement(
                 new CodeVariableDeclarationStatement(typeof(int), "i", new CodePrimitiveExpression(0)),
                 new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan, new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("returndata"), "Length")),
                 new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))), loop_statments.ToArray()));


            
            // DisplayMember and ValueMember point the column at members named Display and Value on
            // the added items.
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cbcol_" + name), "DisplayMember"), new CodePrimitiveExpression("Display")));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cbcol_" + name), "ValueMember"), new CodePrimitiveExpression("Value")));


            ctd.Members.Add(cmm);
        }

        #endregion

    }
}
