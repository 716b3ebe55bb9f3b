/*
 * Builds, with CodeDOM, the C# source of a data-entry UserControl for one folder and table, and
 * writes it to <classname>_Form.cs in the system folder. Callers first add components, combo-box
 * lists and tabs. Each AddComponent call declares a field, queues the control's creation in
 * init_component and its setup in setup_component, and records its name and row column in
 * component_list. WriteSourceCode then turns these lists into a keyed load constructor,
 * InitializeComponent, and Save with its change-tracking members, then writes and closes the file.
 * The shared tabindex counter and the name prefixes lbl_, cb_, nud_, chkb_, dtp_ and tb_ tie the
 * emitted pieces together.
 */
using System;
using System.Windows.Forms;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.IO;
using BrineBex.RenveTia.Objects;
using System.Drawing;
using System.Collections.Generic;

namespace BrineBex.ModelEngine.FormTools {
    /// <summary>
    /// One instance produces one file. The constructor opens the writer and WriteSourceCode closes
    /// it, so every Add call must come before WriteSourceCode, and WriteSourceCode is called once.
    /// </summary>
    public class FormGenerator {

        /// <summary>
        /// Serves as the generated type's name, the output file's name stem, the suffix of the
        /// first tab page's field and the control's Name.
        /// </summary>
        private string classname;
        /// <summary>
        /// Supplies Name for the first tab caption and the FormDefinition, ValueExp for the load
        /// filter and the insert and update calls, and TableName for the table Save writes.
        /// </summary>
        private FolderDefinition folderdef;
        /// <summary>
        /// Only its Name is read: the table the keyed constructor loads a record from.
        /// </summary>
        private TableDefinition tabledef;
        /// <summary>
        /// Opened with append set to false, so an existing file of the same name is overwritten.
        /// </summary>
        private TextWriter writer = null;

        /// <summary>
        /// Creation statements. They are emitted at the top of InitializeComponent, so every
        /// control exists before any setup statement touches it.
        /// </summary>
        private List<CodeStatement> init_component = new List<CodeStatement>();
        /// <summary>
        /// Property and event statements for each control, emitted after the layout panel's own
        /// setup. Each block is headed by a trio of comments: empty, field name, empty.
        /// </summary>
        private List<CodeStatement> setup_component = new List<CodeStatement>();
        /// <summary>
        /// One entry per added component: the field name, and as a string the index of its column
        /// in a loaded row. Labels store -1. List order fixes both the grid position and the column
        /// order in Save.
        /// </summary>
        private List<String[]> component_list = new List<String[]>();
        /// <summary>
        /// Empty for a form without tabs. After the first AddTab, entry 0 is a one-element array
        /// for the form's own page. Later entries hold the page field, folder name, table, id
        /// column and row index.
        /// </summary>
        private List<String[]> tabpage_list = new List<String[]>();

        /// <summary>
        /// Receives cn once, in WriteSourceCode.
        /// </summary>
        private CodeCompileUnit cu = new CodeCompileUnit();
        /// <summary>
        /// The generated class goes into this namespace, and the keyed constructor creates child
        /// tab types by their full name in it.
        /// </summary>
        private CodeNamespace cn = new CodeNamespace("BrineBex.GeneratedForms");
        /// <summary>
        /// Members[0] is the parameterless constructor added below. AddDefaultValues reads it at
        /// that index, and members are only ever appended, so it stays first.
        /// </summary>
        private CodeTypeDeclaration ctd = null;

        /// <summary>
        /// Shared by all AddComponent methods. Each control takes the current value and then
        /// advances it, so tab order follows call order. Tab pages do not use it.
        /// </summary>
        private int tabindex = 0;
        /// <summary>
        /// Set by the first AddTab. It switches InitializeComponent to a TabControl layout and
        /// makes the keyed constructor and Save handle child tabs.
        /// </summary>
        private bool istabbed = false;

        /// <summary>
        /// Opens the output file and starts the type declaration; the content comes from the Add
        /// calls that follow.
        /// </summary>
        public FormGenerator(string classname, FolderDefinition folderdef, TableDefinition tabledef) {

            this.classname = classname;
            this.folderdef = folderdef;
            this.tabledef = tabledef;

            // Example: a system folder path Data with classname Games gives Data\Games_Form.cs,
            // and a path that already ends in a backslash does not get a second one.
            // WriteSourceCode rebuilds the same path for the FormDefinition.
            this.writer = new StreamWriter(GlobalSystemSettings.SystemFolderPath + (GlobalSystemSettings.SystemFolderPath.EndsWith("\\") ? "" : "\\") + classname + "_Form.cs", false);
            // The generated class takes classname unchanged, so it must be a valid identifier.
            this.ctd = new CodeTypeDeclaration(classname);

            // Configure code statements
            this.ctd.BaseTypes.Add(new CodeTypeReference(typeof(System.Windows.Forms.UserControl)));
            // UserControl comes first, so GeneratedForm is a second base type. AddSaveMethod emits
            // Save, ChangesPending and ParentKey for it.
            this.ctd.BaseTypes.Add(new CodeTypeReference(typeof(BrineBex.RenveTia.Objects.GeneratedForm)));
            // The emitted code names GlobalObjectsSQL, FolderEngine and DisplayValueObject without
            // a namespace and relies on these imports.
            this.AddImport("System");
            this.AddImport("System.Windows.Forms");
            this.AddImport("System.Drawing");
            this.AddImport("BrineBex.RenveTia.Objects");
            this.AddImport("BrineBex.ModelEngine.FolderTools");
            // The parameterless constructor runs InitializeComponent. AddDefaultValues appends
            // further calls to it, and the keyed constructor chains to it.
            CodeConstructor ctor = new CodeConstructor();
            ctor.Attributes = MemberAttributes.Public;
            ctor.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "InitializeComponent"));
            this.ctd.Members.Add(ctor);

        }

        #region Component Code Declarations

        /// <summary>
        /// Adds a using directive to the generated namespace, for types named bare in emitted code.
        /// </summary>
        public void AddImport(string namespace_value) {
            this.cn.Imports.Add(new CodeNamespaceImport(namespace_value));
        }

        /// <summary>
        /// Adds a label whose text is the raw name. It takes a grid cell and a tab index, but its
        /// -1 column makes load and save skip it. Calling it just before an editor puts the two
        /// side by side when an even number of components came before them.
        /// </summary>
        public void AddComponent_Label(string name) {

            // Each field name is its prefix plus the name, and load and save dispatch on that
            // prefix, so the prefixes must match the switch cases.
            this.ctd.Members.Add(new CodeMemberField(typeof(System.Windows.Forms.Label), "lbl_" + name));
            this.init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("lbl_" + name), new CodeObjectCreateExpression(typeof(System.Windows.Forms.Label))));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.setup_component.Add(new CodeCommentStatement("lbl_" + name));
            this.setup_component.Add(new CodeCommentStatement(""));
            // The -1 never reaches a row index, because the load switch has no lbl case and Save
            // skips labels.
            this.component_list.Add(new String[] { "lbl_" + name, "-1" });
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("lbl_" + name), "Name"), new CodePrimitiveExpression("lbl_" + name)));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("lbl_" + name), "Text"), new CodePrimitiveExpression(name)));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("lbl_" + name), "AutoSize"), new CodePrimitiveExpression(true)));
            // Tab index is assigned at queue time, from the shared counter's current value.
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("lbl_" + name), "TabIndex"), new CodePrimitiveExpression(this.tabindex)));
            this.tabindex++;
        }

        /// <summary>
        /// Adds a combo box limited to its list items. AddDefaultValues with the same name fills
        /// it, and the keyed constructor sets SelectedValue from the row's column rownumber.
        /// </summary>
        public void AddComponent_ComboBox(string name, int rownumber) {

            this.ctd.Members.Add(new CodeMemberField(typeof(System.Windows.Forms.ComboBox), "cb_" + name));
            this.init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("cb_" + name), new CodeObjectCreateExpression(typeof(System.Windows.Forms.ComboBox))));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.setup_component.Add(new CodeCommentStatement("cb_" + name));
            this.setup_component.Add(new CodeCommentStatement(""));
            // rownumber is the zero-based column of the loaded row that this control displays.
            this.component_list.Add(new String[] { "cb_" + name, rownumber + "" });
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cb_" + name), "Name"), new CodePrimitiveExpression("cb_" + name)));
            // DropDownList blocks typed text, so only list values can be saved.
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cb_" + name), "DropDownStyle"), new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(System.Windows.Forms.ComboBoxStyle)), "DropDownList")));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cb_" + name), "Size"), new CodeObjectCreateExpression(typeof(Size), new CodePrimitiveExpression(250), new CodePrimitiveExpression(23))));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cb_" + name), "TabIndex"), new CodePrimitiveExpression(this.tabindex)));
            // Every editor wires its change event to GenericItem_Changed, which AddSaveMethod
            // emits, so any edit marks the form as changed.
            this.setup_component.Add(new CodeAttachEventStatement(new CodeVariableReferenceExpression("cb_" + name), "SelectedIndexChanged", new CodeDelegateCreateExpression(new CodeTypeReference(typeof(EventHandler)), new CodeThisReferenceExpression(), "GenericItem_Changed")));
            this.tabindex++;
        }

        /// <summary>
        /// Adds a numeric box whose DecimalPlaces is decimalplaces; loaded values are converted
        /// with Convert.ToDecimal.
        /// </summary>
        public void AddComponent_NumericUpDown(string name, int decimalplaces, int rownumber) {

            this.ctd.Members.Add(new CodeMemberField(typeof(System.Windows.Forms.NumericUpDown), "nud_" + name));
            this.init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("nud_" + name), new CodeObjectCreateExpression(typeof(System.Windows.Forms.NumericUpDown))));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.setup_component.Add(new CodeCommentStatement("nud_" + name));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.component_list.Add(new String[] { "nud_" + name, rownumber + "" });
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("nud_" + name), "Name"), new CodePrimitiveExpression("nud_" + name)));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("nud_" + name), "Size"), new CodeObjectCreateExpression(typeof(Size), new CodePrimitiveExpression(250), new CodePrimitiveExpression(20))));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("nud_" + name), "DecimalPlaces"), new CodePrimitiveExpression(decimalplaces)));
            // Maximum is Decimal.MaxValue. Minimum is not set, so the control's default lower
            // bound applies.
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("nud_" + name), "Maximum"), new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(Decimal)), "MaxValue")));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("nud_" + name), "TabIndex"), new CodePrimitiveExpression(this.tabindex)));
            this.setup_component.Add(new CodeAttachEventStatement(new CodeVariableReferenceExpression("nud_" + name), "ValueChanged", new CodeDelegateCreateExpression(new CodeTypeReference(typeof(EventHandler)), new CodeThisReferenceExpression(), "GenericItem_Changed")));
            this.tabindex++;
        }

        /// <summary>
        /// Adds a check box that starts at defaultvalue; a non-null loaded value overrides it.
        /// </summary>
        public void AddComponent_CheckBox(string name, bool defaultvalue, int rownumber) {

            this.ctd.Members.Add(new CodeMemberField(typeof(System.Windows.Forms.CheckBox), "chkb_" + name));
            this.init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("chkb_" + name), new CodeObjectCreateExpression(typeof(System.Windows.Forms.CheckBox))));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.setup_component.Add(new CodeCommentStatement("chkb_" + name));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.component_list.Add(new String[] { "chkb_" + name, rownumber + "" });
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("chkb_" + name), "Name"), new CodePrimitiveExpression("chkb_" + name)));
            // This default holds for new records and for records whose column is DBNull.
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("chkb_" + name), "Checked"), new CodePrimitiveExpression(defaultvalue)));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("chkb_" + name), "Size"), new CodeObjectCreateExpression(typeof(Size), new CodePrimitiveExpression(250), new CodePrimitiveExpression(20))));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("chkb_" + name), "TabIndex"), new CodePrimitiveExpression(this.tabindex)));
            this.setup_component.Add(new CodeAttachEventStatement(new CodeVariableReferenceExpression("chkb_" + name), "CheckedChanged", new CodeDelegateCreateExpression(new CodeTypeReference(typeof(EventHandler)), new CodeThisReferenceExpression(), "GenericItem_Changed")));
            this.tabindex++;
        }

        /// <summary>
        /// Adds a date picker. Its value is the control's own default until a loaded row supplies a
        /// non-null DateTime.
        /// </summary>
        public void AddComponent_DateTimePicker(string name, int rownumber) {

            this.ctd.Members.Add(new CodeMemberField(typeof(System.Windows.Forms.DateTimePicker), "dtp_" + name));
            this.init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("dtp_" + name), new CodeObjectCreateExpression(typeof(System.Windows.Forms.DateTimePicker))));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.setup_component.Add(new CodeCommentStatement("dtp_" + name));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.component_list.Add(new String[] { "dtp_" + name, rownumber + "" });
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("dtp_" + name), "Name"), new CodePrimitiveExpression("dtp_" + name)));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("dtp_" + name), "Size"), new CodeObjectCreateExpression(typeof(Size), new CodePrimitiveExpression(250), new CodePrimitiveExpression(20))));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("dtp_" + name), "TabIndex"), new CodePrimitiveExpression(this.tabindex)));
            this.setup_component.Add(new CodeAttachEventStatement(new CodeVariableReferenceExpression("dtp_" + name), "ValueChanged", new CodeDelegateCreateExpression(new CodeTypeReference(typeof(EventHandler)), new CodeThisReferenceExpression(), "GenericItem_Changed")));
            this.tabindex++;
        }

        /// <summary>
        /// Adds a text box whose size and scrolling depend on the column length.
        /// </summary>
        public void AddComponent_TextBox(string name, int length, int rownumber) {

            // Example: length 50 or more gives a 60-pixel-high box with a vertical scroll bar,
            // while 49 or less gives a 20-high box without one. MaxLength always equals length.
            bool large = (length > 49);

            this.ctd.Members.Add(new CodeMemberField(typeof(System.Windows.Forms.TextBox), "tb_" + name));
            this.init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("tb_" + name), new CodeObjectCreateExpression(typeof(System.Windows.Forms.TextBox))));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.setup_component.Add(new CodeCommentStatement("tb_" + name));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.component_list.Add(new String[] { "tb_" + name, rownumber + "" });
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tb_" + name), "Name"), new CodePrimitiveExpression("tb_" + name)));
            // Multiline is set on all text boxes, which lets the height in Size take effect.
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tb_" + name), "Multiline"), new CodePrimitiveExpression(true)));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tb_" + name), "MaxLength"), new CodePrimitiveExpression(length)));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tb_" + name), "Size"), new CodeObjectCreateExpression(typeof(Size), new CodePrimitiveExpression(250), new CodePrimitiveExpression(large ? 60 : 20))));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tb_" + name), "ScrollBars"), new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(System.Windows.Forms.ScrollBars)), large ? "Vertical" : "None")));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tb_" + name), "TabIndex"), new CodePrimitiveExpression(this.tabindex)));
            this.setup_component.Add(new CodeAttachEventStatement(new CodeVariableReferenceExpression("tb_" + name), "TextChanged", new CodeDelegateCreateExpression(new CodeTypeReference(typeof(EventHandler)), new CodeThisReferenceExpression(), "GenericItem_Changed")));
            this.tabindex++;
        }

        /// <summary>
        /// Emits AddDefaultValues_&lt;name&gt;, which fills cb_&lt;name&gt; from a query, and
        /// appends a call to it in the parameterless constructor. A combo box with the same name
        /// must already exist. The keyed constructor chains to that constructor, so the list is
        /// filled before SelectedValue is set from the row.
        /// </summary>
        public void AddDefaultValues(string name, string table, string display, string value) {

            CodeMemberMethod cmm = new CodeMemberMethod();
            // Calling this twice with one name emits two methods of the same name, which the
            // generated file cannot hold.
            cmm.Name = "AddDefaultValues_" + name;
            cmm.ReturnType = new CodeTypeReference(typeof(void));

            // The call is appended after InitializeComponent, so cb_<name> has been created by the
            // time it runs.
            CodeConstructor ctor = (CodeConstructor)this.ctd.Members[0];
            ctor.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "AddDefaultValues_" + name));
            this.ctd.Members[0] = ctor;

            // display and table are passed to FolderEngine.DecryptDisplayCode at run time; the
            // generator itself does not interpret them.
            cmm.Statements.Add(new CodeVariableDeclarationStatement(typeof(Object[]), "tmp", new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("FolderEngine"), "DecryptDisplayCode", new CodePrimitiveExpression(display), new CodePrimitiveExpression(table))));

            // Element 0 of tmp becomes the first selected column, and element 1 is appended after
            // the table name and a space. Example: table Teams and value ID select tmp[0] and
            // Teams.ID from "Teams " + tmp[1], with an empty third argument.
            cmm.Statements.Add(new CodeVariableDeclarationStatement(typeof(Object[]), "returndata", new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("GlobalObjectsSQL"), "ExecuteSingleTableRead", new CodeArrayCreateExpression(typeof(String), new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("tmp"), new CodePrimitiveExpression(0)), "ToString"), new CodePrimitiveExpression(table + "." + value)), new CodeBinaryOperatorExpression(new CodePrimitiveExpression(table + " "), CodeBinaryOperatorType.Add, new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("tmp"), new CodePrimitiveExpression(1)), "ToString")), new CodePrimitiveExpression(""))));
            // Items are cleared before DataSource is assigned below.
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cb_" + name), "Items"), "Clear"));

            // The array has one slot per returned row, indexed by the loop below.
            cmm.Statements.Add(new CodeVariableDeclarationStatement(typeof(DisplayValueObject[]), "array", new CodeArrayCreateExpression(typeof(DisplayValueObject[]), new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("returndata"), "Length"))));
            List<CodeStatement> forbody = new List<CodeStatement>();
            // Each row becomes a DisplayValueObject of its first column's text and its second
            // column as Guid text, so the second column must hold a Guid for the cast to succeed.
            forbody.Add(new CodeVariableDeclarationStatement(typeof(Object[]), "data", new CodeCastExpression(typeof(Object[]), new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("returndata"), new CodeVariableReferenceExpression("i")))));
            forbody.Add(new CodeAssignStatement(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("array"), new CodeVariableReferenceExpression("i")), new CodeObjectCreateExpression(typeof(DisplayValueObject), new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("data"), new CodePrimitiveExpression(0)), "ToString"), new CodeMethodInvokeExpression(new CodeCastExpression(typeof(Guid), new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("data"), new CodePrimitiveExpression(1))), "ToString"))));
            cmm.Statements.Add(new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), "i", new CodePrimitiveExpression(0)), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan, new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("returndata"), "Length")), new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))), forbody.ToArray()));

            // Binding names Display for the shown text and Value for SelectedValue, so load, save
            // and ParentKey work with the Guid string.
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cb_" + name), "DataSource"), new CodeVariableReferenceExpression("array")));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cb_" + name), "DisplayMember"), new CodePrimitiveExpression("Display")));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("cb_" + name), "ValueMember"), new CodePrimitiveExpression("Value")));

            this.ctd.Members.Add(cmm);
        }

        /// <summary>
        /// Adds a child tab page that shows another generated form, filtered by a value from this
        /// form's record.
        /// </summary>
        public void AddTab(string tabfoldername, string tabtablename, string tabidcol, int idcol) {

            // Create a tabpage_list tab to all other tabs and fields to go into in Initialize Method
            // Create a tab based on the tabfoldername paramater
            // Pass it the query and table name to the new form

            if (!istabbed) {
                // On the first call only, creates tp_<classname>, captioned with the folder name.
                // InitializeComponent puts the form's own grid on this page, and it becomes entry
                // 0.
                this.istabbed = true;
                // Clear guarantees the page for this form sits at index 0, which the later loops
                // starting at 1 rely on.
                this.tabpage_list.Clear();
                this.tabpage_list.Add(new String[] { "tp_" + classname });
                this.ctd.Members.Add(new CodeMemberField(typeof(System.Windows.Forms.TabPage), "tp_" + classname));
                this.init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("tp_" + classname), new CodeObjectCreateExpression(typeof(System.Windows.Forms.TabPage))));
                this.setup_component.Add(new CodeCommentStatement(""));
                this.setup_component.Add(new CodeCommentStatement("tp_" + classname));
                this.setup_component.Add(new CodeCommentStatement(""));
                this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tp_" + classname), "Name"), new CodePrimitiveExpression("tp_" + classname)));
                this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tp_" + classname), "Text"), new CodePrimitiveExpression(this.folderdef.Name)));
                this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tp_" + classname), "Padding"), new CodeObjectCreateExpression(typeof(System.Windows.Forms.Padding), new CodePrimitiveExpression(3))));
                this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tp_" + classname), "UseVisualStyleBackColor"), new CodePrimitiveExpression(true)));
            }

            // Only spaces become underscores. The result names the page field, and through
            // tabdata[1] also the child's uc_ field and its generated class, so the rest of the
            // name must be valid in an identifier.
            string idstr = tabfoldername.Replace(' ', '_');
            // idcol is the index in this form's loaded row whose value filters the child table on
            // tabidcol; the stored layout is page, folder, table, id column, index.
            this.tabpage_list.Add(new String[] { "tp_" + idstr, tabfoldername, tabtablename, tabidcol, idcol+"" });
            // One field per call, so two tabs with the same folder name would declare the same
            // field twice.
            this.ctd.Members.Add(new CodeMemberField(typeof(System.Windows.Forms.TabPage), "tp_" + idstr));
            this.init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("tp_" + idstr), new CodeObjectCreateExpression(typeof(System.Windows.Forms.TabPage))));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.setup_component.Add(new CodeCommentStatement("tp_" + idstr));
            this.setup_component.Add(new CodeCommentStatement(""));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tp_" + idstr), "Name"), new CodePrimitiveExpression("tp_" + idstr)));
            // The caption keeps the original spaces; only identifiers use underscores.
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tp_" + idstr), "Text"), new CodePrimitiveExpression(tabfoldername)));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tp_" + idstr), "Padding"), new CodeObjectCreateExpression(typeof(System.Windows.Forms.Padding), new CodePrimitiveExpression(3))));
            this.setup_component.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("tp_" + idstr), "UseVisualStyleBackColor"), new CodePrimitiveExpression(true)));
        }

        #endregion

        #region Builder Methods

        /// <summary>
        /// Runs after every Add call, since it consumes the queued lists, and returns what is
        /// needed to compile the generated file. The order of the three builders only changes the
        /// member layout of the output.
        /// </summary>
        public FormDefinition WriteSourceCode() {

            // Add constructor that is used to load in the values
            this.AddConstructor_LoadValues();

            // Add generated form component methods
            this.AddMethod_InitializeComponent();

            // Add save method to the code
            this.AddSaveMethod();

            // Apply class to namespace
            this.cn.Types.Add(this.ctd);
            // The type is attached only now, so every member added before this point is included.
            this.cu.Namespaces.Add(this.cn);

            // Write to file
            CSharpCodeProvider provider = new CSharpCodeProvider();
            CodeGeneratorOptions options = new CodeGeneratorOptions();
            // Writes the whole compile unit through the writer opened in the constructor.
            provider.GenerateCodeFromCompileUnit(this.cu, this.writer, options);
            // Closing flushes the file, so the returned definition points at complete source.
            this.writer.Close();

            // Return the form definition object
            return (new FormDefinition(this.classname, this.folderdef.Name, GlobalSystemSettings.SystemFolderPath + (GlobalSystemSettings.SystemFolderPath.EndsWith("\\") ? "" : "\\") + this.classname + "_Form.cs", new String[] { "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "BrineBex.RenveTia.dll", "BrineBex.ModelEngine.dll" }, new String[] { }));
        }

        /// <summary>
        /// Emits InitializeComponent. Creation statements come first, then a two-column
        /// TableLayoutPanel in which component i goes to column i % 2 and row i / 2, then each
        /// control's setup. Example: five components sit at (0,0), (1,0), (0,1), (1,1) and (0,2)
        /// with RowCount 5/2+1 = 3; four components also get 3 rows, the last one empty. When
        /// tabbed, the panel goes into tp_&lt;classname&gt;, all pages go into _tabControl with
        /// page 0 selected, and the tab control goes into the form. Otherwise the panel goes into
        /// the form directly.
        /// </summary>
        private void AddMethod_InitializeComponent() {

            CodeMemberMethod cmm = new CodeMemberMethod();
            cmm.Name = "InitializeComponent";
            cmm.ReturnType = new CodeTypeReference(typeof(void));

            // Create and ensure general objects exist
            this.ctd.Members.Add(new CodeMemberField(typeof(System.Windows.Forms.TableLayoutPanel), "_tableLayoutPanel"));
            this.init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("_tableLayoutPanel"), new CodeObjectCreateExpression(typeof(System.Windows.Forms.TableLayoutPanel))));
            if (this.istabbed)
                this.init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("_tabControl"), new CodeObjectCreateExpression(typeof(System.Windows.Forms.TabControl))));
            cmm.Statements.AddRange(this.init_component.ToArray());

            cmm.Statements.Add(new CodeCommentStatement(""));
            cmm.Statements.Add(new CodeCommentStatement("_tableLayoutPanel"));
            cmm.Statements.Add(new CodeCommentStatement(""));

            // Set up table panel based on the size and buttons of the content
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "SuspendLayout"));
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "SuspendLayout"));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "AutoScroll"), new CodePrimitiveExpression(true)));

            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "ColumnCount"), new CodePrimitiveExpression(2)));
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "ColumnStyles"), "Add", new CodeObjectCreateExpression(typeof(System.Windows.Forms.ColumnStyle))));
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "ColumnStyles"), "Add", new CodeObjectCreateExpression(typeof(System.Windows.Forms.ColumnStyle))));

            for (int i = 0; i < this.component_list.Count; i++)
                cmm.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "Controls"), "Add", new CodeVariableReferenceExpression((String)this.component_list[i].GetValue(0)), new CodePrimitiveExpression(i % 2), new CodePrimitiveExpression(i / 2)));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "RowCount"), new CodePrimitiveExpression((component_list.Count / 2) + 1)));

            for (int i = 0; i < (component_list.Count / 2) + 1; i++)
                cmm.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "RowStyles"), "Add", new CodeObjectCreateExpression(typeof(System.Windows.Forms.RowStyle))));

            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "Dock"), new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(System.Windows.Forms.DockStyle)), "Fill")));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "Name"), new CodePrimitiveExpression("_tableLayoutPanel")));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "AutoSize"), new CodePrimitiveExpression(true)));
            cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "TabIndex"), new CodePrimitiveExpression(0)));
            cmm.Statements.AddRange(this.setup_component.ToArray());

            // If it is tabbed, build tab pages and then add them to tab control and then add the tab control instead of the panel to this control
            if (this.istabbed) {

                cmm.Statements.Add(new CodeCommentStatement(""));
                cmm.Statements.Add(new CodeCommentStatement("_tabControl"));
                cmm.Statements.Add(new CodeCommentStatement(""));

                // Add the tab control to the component
                this.ctd.Members.Add(new CodeMemberField(typeof(System.Windows.Forms.TabControl), "_tabControl"));
                this.init_component.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("_tabControl"), new CodeObjectCreateExpression(typeof(System.Windows.Forms.TabControl))));

                // Initialize each tab control and associate a control to each
                foreach (String[] tabdata in this.tabpage_list.ToArray())
                    cmm.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tabControl"), "Controls"), "Add", new CodeVariableReferenceExpression(tabdata[0])));

                // Set the fill and name of the tab control
                cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tabControl"), "Dock"), new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(System.Windows.Forms.DockStyle)), "Fill")));
                cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tabControl"), "Name"), new CodePrimitiveExpression("_tabControl")));
                cmm.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("_tabControl"), "SelectedIndex"), new CodePrimitiveExpression(0)));
            }

            cmm.Statements.Add(new CodeCommentStatement(""));
            cmm.Statements.Add(new CodeCommentStatement(this.classname));
            cmm.Statements.Add(new CodeCommentStatement(""));

            // Apply table panel or tab control to the form container
            if (this.istabbed) {
                cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "Controls"), "Add", new CodeVariableReferenceExpression("_tabControl")));
                cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression(this.tabpage_list[0].GetValue(0).ToString()), "Controls"), "Add", new CodeVariableReferenceExpression("_tableLayoutPanel")));
            } else
                cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "Controls"), "Add", new CodeVariableReferenceExpression("_tableLayoutPanel")));

            // Assign the name and size to the whole control
            cmm.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "Name"), new CodePrimitiveExpression(classname)));
            cmm.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "Size"), new CodeObjectCreateExpression(typeof(Size), new CodePrimitiveExpression(750), new CodePrimitiveExpression(600))));

            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "ResumeLayout", new CodePrimitiveExpression(false)));
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("_tableLayoutPanel"), "PerformLayout"));
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "ResumeLayout", new CodePrimitiveExpression(false)));
            cmm.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "PerformLayout"));

            // Assign declaration statement collection to type declaration
            this.ctd.Members.Add(cmm);
        }

        /// <summary>
        /// Emits the public constructor that takes a key string. The empty chained argument list
        /// makes it call this() first, so controls and combo lists exist before any value is
        /// loaded.
        /// </summary>
        private void AddConstructor_LoadValues() {

            // After loading, this constructor also creates the child tabs and clears changesMade.
            CodeConstructor ctor = new CodeConstructor();
            ctor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(System.String), "key"));
            ctor.Attributes = MemberAttributes.Public;
            ctor.ChainedConstructorArgs.Add(new CodeSnippetExpression());

            // keyVal stays Guid.Empty on a form made with the parameterless constructor, which
            // Save treats as a new record. key must be in a format the Guid constructor accepts.
            this.ctd.Members.Add(new CodeMemberField(typeof(System.Guid), "keyVal"));
            ctor.Statements.Add(new CodeAssignStatement(
                new CodeVariableReferenceExpression("keyVal"),
                new CodeObjectCreateExpression(
                    typeof(Guid),
                    new CodeVariableReferenceExpression("key"))));
            // Reads the record where ValueExp equals the quoted key, with any single quotes
            // doubled. Example: key ab'c gives the filter ValueExp = 'ab''c'.
            ctor.Statements.Add(new CodeVariableDeclarationStatement(
                typeof(Object[]), "data",
                new CodeMethodInvokeExpression(
                    new CodeTypeReferenceExpression("GlobalObjectsSQL"),
                    "ExecuteSingleTableRead",
                    new CodePrimitiveExpression(null),
                    new CodePrimitiveExpression(
                        tabledef.Name),
                        new CodeBinaryOperatorExpression(
                            new CodePrimitiveExpression((this.folderdef.ValueExp + " = '")),
                            CodeBinaryOperatorType.Add,
                            new CodeBinaryOperatorExpression(
                                new CodeMethodInvokeExpression(
                                    new CodeVariableReferenceExpression("key"),
                                    "Replace",
                                    new CodePrimitiveExpression("'"),
                                    new CodePrimitiveExpression("''")),
                                CodeBinaryOperatorType.Add,
                                new CodePrimitiveExpression("'"))))));

            // When rows come back, data is replaced by its first row, so the indexes below address
            // columns of that row.
            ctor.Statements.Add(new CodeConditionStatement(
                new CodeBinaryOperatorExpression(
                    new CodePropertyReferenceExpression(
                        new CodeVariableReferenceExpression("data"),
                        "Length"),
                    CodeBinaryOperatorType.GreaterThan,
                    new CodePrimitiveExpression(0)),
                new CodeAssignStatement(
                    new CodeVariableReferenceExpression("data"),
                    new CodeCastExpression(
                        typeof(Object[]),
                        new CodeArrayIndexerExpression(
                            new CodeVariableReferenceExpression("data"),
                            new CodePrimitiveExpression(0))))));

            // Each entry's second element selects its column, so list order does not matter here.
            // Label entries build a -1 index, but with no lbl case nothing is emitted for them.
            foreach (String[] data in this.component_list.ToArray()) {

                // A NULL column (DBNull) leaves the control at its default
                CodeExpression notNull = new CodeBinaryOperatorExpression(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("data"), new CodePrimitiveExpression(Convert.ToInt32(data[1]))), CodeBinaryOperatorType.IdentityInequality, new CodePropertyReferenceExpression(new CodeTypeReferenceExpression(typeof(System.DBNull)), "Value"));

                // Add cast for all types to convert from db object to proper CLI type
                switch (data[0].Split('_')[0]) {
                    // Combo boxes have no DBNull guard; DBNull's ToString gives an empty string.
                    case "cb":
                        // Assign SelectedValue from the value as string
                        ctor.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(data[0]), "SelectedValue"), new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("data"), new CodePrimitiveExpression(Convert.ToInt32(data[1]))), "ToString")));
                        break;
                    // Convert.ToDecimal accepts any numeric column type.
                    case "nud":
                        // Cast Value as Decimal
                        ctor.Statements.Add(new CodeConditionStatement(notNull, new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(data[0]), "Value"), new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(System.Convert)), "ToDecimal", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("data"), new CodePrimitiveExpression(Convert.ToInt32(data[1])))))));
                        break;
                    // A direct cast, so the column must already hold a bool.
                    case "chkb":
                        // Cast Value as Bool
                        ctor.Statements.Add(new CodeConditionStatement(notNull, new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(data[0]), "Checked"), new CodeCastExpression(typeof(System.Boolean), new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("data"), new CodePrimitiveExpression(Convert.ToInt32(data[1])))))));
                        break;
                    // A direct cast, so the column must already hold a DateTime.
                    case "dtp":
                        // Cast Value as Date
                        ctor.Statements.Add(new CodeConditionStatement(notNull, new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(data[0]), "Value"), new CodeCastExpression(typeof(System.DateTime), new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("data"), new CodePrimitiveExpression(Convert.ToInt32(data[1])))))));
                        break;
                    // A direct cast, so the column must already hold a string.
                    case "tb":
                        ctor.Statements.Add(new CodeConditionStatement(notNull, new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(data[0]), "Text"), new CodeCastExpression(typeof(System.String), new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("data"), new CodePrimitiveExpression(Convert.ToInt32(data[1])))))));
                        break;
                }
            }

            // Load child tabs with this tables id to limit its query, and pass it into its constructor

            if (this.istabbed) {
                // Entry 0 is this form's own page, so child tabs start at index 1.
                for (int i = 1; i < this.tabpage_list.Count; i++) {
                    String[] tabdata = this.tabpage_list[i];
                    // The field is typed UserControl, and Save casts it to GeneratedTab to call
                    // its members.
                    this.ctd.Members.Add(new CodeMemberField(typeof(System.Windows.Forms.UserControl), "uc_" + tabdata[1].Replace(' ', '_')));
                    // Creates BrineBex.GeneratedForms.<folder name> from the rows of tabtablename
                    // where tabidcol equals this row's column idcol, quoted the same way as the
                    // main read. Example: entry (tp_Scores, Scores, ScoreTable, GameID, 0) passes
                    // the rows where GameID = '<data[0]>'.
                    ctor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("uc_" + tabdata[1].Replace(' ', '_')), new CodeObjectCreateExpression("BrineBex.GeneratedForms."+tabdata[1].Replace(' ', '_'), new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(BrineBex.RenveTia.Objects.GlobalObjectsSQL)), "ExecuteSingleTableRead", new CodePrimitiveExpression(null), new CodePrimitiveExpression(tabdata[2]), new CodeBinaryOperatorExpression(new CodePrimitiveExpression((tabdata[3] + " = '")), CodeBinaryOperatorType.Add, new CodeBinaryOperatorExpression(new CodeMethodInvokeExpression(new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("data"), new CodePrimitiveExpression(Convert.ToInt32(tabdata[4]))), "ToString"), "Replace", new CodePrimitiveExpression("'"), new CodePrimitiveExpression("''")), CodeBinaryOperatorType.Add, new CodePrimitiveExpression("'")))))));
                    ctor.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("uc_" + tabdata[1].Replace(' ', '_')), "Dock"), new CodePropertyReferenceExpression(new CodeTypeReferenceExpression(typeof(System.Windows.Forms.DockStyle)), "Fill")));
                    // Only this constructor fills the uc_ fields, so on a form made without a key
                    // they stay null, which Save checks.
                    ctor.Statements.Add(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(tabdata[0]), "Controls"), "Add", new CodeVariableReferenceExpression("uc_" + tabdata[1].Replace(' ', '_'))));
                }
            }

            // Loading the values fired the change events, so a freshly opened record has no changes
            ctor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("changesMade"), new CodePrimitiveExpression(false)));

            // Add constructor to component
            this.ctd.Members.Add(ctor);
        }

        /// <summary>
        /// Emits Save. A Guid.Empty key inserts a new row and keeps the returned key. Any other key
        /// updates that row. Also emits the rest of GeneratedForm (ChangesPending, ParentKey) and,
        /// for a tabbed form, SaveTab.
        /// </summary>
        private void AddSaveMethod() {

            CodeMemberMethod cmm = new CodeMemberMethod();
            cmm.Name = "Save";
            cmm.ReturnType = new CodeTypeReference(typeof(void));
            // Public, so the host calls it to write the form's state back.
            cmm.Attributes = MemberAttributes.Public;

            // Build output statements
            List<CodeExpression> columns = new List<CodeExpression>();
            List<CodeExpression> columnvalues = new List<CodeExpression>();

            // Entries are handled in list order, so columns and columnvalues stay aligned index
            // for index.
            foreach (String[] data in this.component_list.ToArray()) {

                String[] component = data[0].Split('_');

                switch (component[0]) {
                    case "lbl":
                        continue; // don't add label components to save; continue only if its a label
                    case "cb":
                        // SelectedValue is the bound Value string of the chosen item.
                        columnvalues.Add(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(data[0]), "SelectedValue"));
                        break;
                    case "nud":
                        columnvalues.Add(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(data[0]), "Value"));
                        break;
                    case "chkb":
                        columnvalues.Add(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(data[0]), "Checked"));
                        break;
                    case "dtp":
                        columnvalues.Add(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(data[0]), "Value"));
                        break;
                    case "tb":
                        columnvalues.Add(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(data[0]), "Text"));
                        break;
                    default:
                        columnvalues.Add(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(data[0]), "Value"));
                        break;
                }

                // The column name is the text after the first underscore. For example, "tb_Name"
                // saves to Name and "tb_Game_Date" to Game_Date.
                columns.Add(new CodePrimitiveExpression(data[0].Substring(data[0].IndexOf('_') + 1)));
            }

            // Statements for the Guid.Empty branch, using the same column and value arrays as the
            // update branch.
            List<CodeStatement> update = new List<CodeStatement>();
            // Otherwise, create a new value
            update.Add(new CodeVariableDeclarationStatement(typeof(System.Object), "key", new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("GlobalObjectsSQL"), "ExecuteSingleRowInsert", new CodePrimitiveExpression(this.folderdef.TableName), new CodeArrayCreateExpression(typeof(System.String), columns.ToArray()), new CodeArrayCreateExpression(typeof(System.Object), columnvalues.ToArray()), new CodePrimitiveExpression(this.folderdef.ValueExp))));
            // The key returned by the insert is parsed into keyVal, so a second Save updates the
            // same row and tabs saved next get this key.
            update.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("keyVal"), new CodeObjectCreateExpression(typeof(System.Guid), new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("key"), "ToString"))));
            // If a value exists, update that existing value instead
            CodeStatement alt = new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("GlobalObjectsSQL"), "ExecuteSingleRowUpdate", new CodePrimitiveExpression(this.folderdef.TableName), new CodeArrayCreateExpression(typeof(System.String), columns.ToArray()), new CodeArrayCreateExpression(typeof(System.Object), columnvalues.ToArray()), new CodePrimitiveExpression(this.folderdef.ValueExp), new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("keyVal"), "ToString")));
            // keyVal.Equals(Guid.Empty) chooses between the insert and the update.
            cmm.Statements.Add(new CodeConditionStatement(new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("keyVal"), "Equals", new CodePropertyReferenceExpression(new CodeTypeReferenceExpression(typeof(System.Guid)), "Empty")), update.ToArray(), new CodeStatement[] { alt }));

            // Each tab's rows are saved under this record's key. Tabs exist only on a record
            // opened by its key, so a new record saves just its own row.
            CodeExpression pending = new CodeVariableReferenceExpression("changesMade");
            // A form without tabs has an empty tabpage_list, so this loop emits nothing and
            // pending stays just changesMade.
            for (int i = 1; i < this.tabpage_list.Count; i++) {
                CodeExpression tab = new CodeVariableReferenceExpression("uc_" + this.tabpage_list[i][1].Replace(' ', '_'));
                CodeExpression hastab = new CodeBinaryOperatorExpression(tab, CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null));
                // Tabs are saved after the main row, so SaveTab uses the final keyVal.
                cmm.Statements.Add(new CodeConditionStatement(hastab, new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "SaveTab", tab, new CodePrimitiveExpression(this.tabpage_list[i][2]), new CodePrimitiveExpression(this.tabpage_list[i][3])))));
                // Each tab adds one term joined with OR. Example with tabs A and B: changesMade ||
                // (uc_A != null && A.ChangesPending()) || (uc_B != null && B.ChangesPending()).
                // The && keeps a null tab from being called.
                pending = new CodeBinaryOperatorExpression(pending, CodeBinaryOperatorType.BooleanOr, new CodeBinaryOperatorExpression(hastab, CodeBinaryOperatorType.BooleanAnd, new CodeMethodInvokeExpression(new CodeCastExpression(typeof(BrineBex.RenveTia.Objects.GeneratedTab), tab), "ChangesPending")));
            }
            // Cleared after every write, so afterwards ChangesPending reports only the tabs' own
            // pending changes.
            cmm.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("changesMade"), new CodePrimitiveExpression(false)));

            // Add method to class
            this.ctd.Members.Add(cmm);

            // A new record counts as changed until its first Save; every field's change event sets it again
            CodeMemberField changesmade = new CodeMemberField(typeof(System.Boolean), "changesMade");
            changesmade.InitExpression = new CodePrimitiveExpression(true);
            this.ctd.Members.Add(changesmade);
            cmm = new CodeMemberMethod();
            cmm.Name = "GenericItem_Changed";
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(typeof(System.Object), "sender"));
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(typeof(System.EventArgs), "e"));
            // The parameters match EventHandler, so each AddComponent method can attach this
            // method to its editor's change event.
            cmm.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("changesMade"), new CodePrimitiveExpression(true)));
            this.ctd.Members.Add(cmm);
            cmm = new CodeMemberMethod();
            cmm.Name = "ChangesPending";
            cmm.ReturnType = new CodeTypeReference(typeof(System.Boolean));
            cmm.Attributes = MemberAttributes.Public;
            // Returns the expression built in the tab loop above.
            cmm.Statements.Add(new CodeMethodReturnStatement(pending));
            this.ctd.Members.Add(cmm);

            // The parent's key goes to the first combo box, the record's link to its parent; a
            // form with no combo box, or a null key, ignores it
            CodeMemberProperty parentkey = new CodeMemberProperty();
            parentkey.Name = "ParentKey";
            parentkey.Type = new CodeTypeReference(typeof(System.String));
            parentkey.Attributes = MemberAttributes.Public;
            // Write-only: no getter is emitted.
            parentkey.HasSet = true;
            // List.Find returns the earliest combo box added, or null when there is none, in which
            // case the setter stays empty.
            String[] parent = this.component_list.Find(delegate(String[] c) { return c[0].StartsWith("cb_"); });
            if (parent != null)
                parentkey.SetStatements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodePropertySetValueReferenceExpression(), CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null)), new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(parent[0]), "SelectedValue"), new CodePropertySetValueReferenceExpression())));
            this.ctd.Members.Add(parentkey);

            // SaveTab is called only from the tab loop, which emits nothing without tabs, so
            // untabbed forms do not need it.
            if (!this.istabbed)
                return;

            // SaveTab writes the rows a tab's Save returns, each holding its table's columns in
            // the model's order with the ID first: the parent column gets this record's key, a
            // row with no ID is inserted under a new one, and one with an ID is updated
            cmm = new CodeMemberMethod();
            cmm.Name = "SaveTab";
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(typeof(System.Windows.Forms.UserControl), "tab"));
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(typeof(System.String), "table"));
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(typeof(System.String), "idcol"));
            // Column names come from the model file for table. idcol must be one of them, since
            // Array.IndexOf returns -1 otherwise and storing into row[-1] throws.
            cmm.Statements.Add(new CodeVariableDeclarationStatement(typeof(String[]), "columns", new CodeMethodInvokeExpression(new CodeMethodInvokeExpression(new CodeObjectCreateExpression(typeof(BrineBex.ModelEngine.DatabaseTools.DBStructureEngine), new CodePropertyReferenceExpression(new CodeTypeReferenceExpression(typeof(GlobalSystemSettings)), "ModelFilePath")), "GetTableByName", new CodeVariableReferenceExpression("table")), "GetColumnNames")));
            // Each element of the tab's Save result is cast to object[] as one row.
            cmm.Statements.Add(new CodeVariableDeclarationStatement(typeof(Object[]), "rows", new CodeMethodInvokeExpression(new CodeCastExpression(typeof(BrineBex.RenveTia.Objects.GeneratedTab), new CodeVariableReferenceExpression("tab")), "Save")));
            CodeExpression row = new CodeVariableReferenceExpression("row");
            // Column 0 holds the row ID. It serves as both the key column name, columns[0], and
            // the key value in the update.
            CodeExpression rowid = new CodeArrayIndexerExpression(row, new CodePrimitiveExpression(0));
            CodeStatement insert = new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("GlobalObjectsSQL"), "ExecuteSingleRowInsert", new CodeVariableReferenceExpression("table"), new CodeVariableReferenceExpression("columns"), row, new CodePrimitiveExpression(null)));
            CodeStatement updaterow = new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("GlobalObjectsSQL"), "ExecuteSingleRowUpdate", new CodeVariableReferenceExpression("table"), new CodeVariableReferenceExpression("columns"), row, new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("columns"), new CodePrimitiveExpression(0)), rowid));
            // Rows of another shape (null, or an ID alone) are skipped
            cmm.Statements.Add(new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), "i", new CodePrimitiveExpression(0)), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.LessThan, new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("rows"), "Length")), new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))),
                new CodeVariableDeclarationStatement(typeof(Object[]), "row", new CodeCastExpression(typeof(Object[]), new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("rows"), new CodeVariableReferenceExpression("i")))),
                new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(row, CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null)), CodeBinaryOperatorType.BooleanAnd, new CodeBinaryOperatorExpression(new CodePropertyReferenceExpression(row, "Length"), CodeBinaryOperatorType.ValueEquality, new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("columns"), "Length"))),
                    new CodeAssignStatement(new CodeArrayIndexerExpression(row, new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(Array)), "IndexOf", new CodeVariableReferenceExpression("columns"), new CodeVariableReferenceExpression("idcol"))), new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("keyVal"), "ToString")),
                    new CodeConditionStatement(new CodeBinaryOperatorExpression(rowid, CodeBinaryOperatorType.IdentityEquality, new CodePrimitiveExpression(null)), new CodeStatement[] { new CodeAssignStatement(rowid, new CodeMethodInvokeExpression(new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(Guid)), "NewGuid"), "ToString")), insert }, new CodeStatement[] { updaterow }))));
            // Example: with columns ID, GameID, Score and idcol GameID, row {null, x, 7} gets
            // keyVal as its GameID and a new Guid string as its ID, and is inserted. Row {"r1", x,
            // 9} gets the same GameID and is updated where ID is r1.
            this.ctd.Members.Add(cmm);
        }

        #endregion

    }
}
