/*
 * Edits one Formation record in a WinForms control with three tabs: team, name, description and
 * bowling/batting fields; a map of clickable position markers over a field image; and a
 * Formation_Items child list of FormationElement rows. The parameterless constructor builds the
 * controls, fills the combo boxes and adds a blank child list. The key constructor then reads the
 * Formation row and its child rows into them. Edits and marker clicks raise changesMade, which
 * ChangesPending combines with the child list's own state. Save writes the parent, then the
 * children, reloads the child list and clears the flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.User;

namespace BrineBex.GeneratedForms
{
public class Formations : UserControl, GeneratedForm
{

	/// <summary>
	/// These bitmaps are loaded once per control and shared by all position markers.
	/// pb_Position_Click tells empty from full by reference, so markers must use these instances
	/// and not fresh copies.
	/// </summary>
	private System.Drawing.Image img_field = new Bitmap(System.IO.File.OpenRead(GlobalSystemSettings.SystemFolderPath + @"\Images\Field.jpg"));
	/// <summary>
	/// Field initializers run before the constructor body, so these bitmaps already exist when
	/// InitializeComponent assigns them. A missing image file makes File.OpenRead throw during
	/// construction.
	/// </summary>
	private System.Drawing.Image img_position_empty = new Bitmap(System.IO.File.OpenRead(GlobalSystemSettings.SystemFolderPath + @"\Images\position_empty.jpg"));
	private System.Drawing.Image img_position_full = new Bitmap(System.IO.File.OpenRead(GlobalSystemSettings.SystemFolderPath + @"\Images\position_full.jpg"));
	/// <summary>
	/// Constructor.
	/// </summary>
	public Formations()
	{
		// Must come first: the combo fill methods below use the cb_ fields that
		// InitializeComponent creates.
		InitializeComponent();
		//Initialise Combo boxes (if any).
		AddDefaultValues_TeamID();
		AddDefaultValues_BowlerTypeID();
		AddDefaultValues_BatsmanType();
		AddDefaultValues_BowlerArm();

		//Initialise Tabs (if any).
	uc_Formation_Items = new Formation_Items();
	uc_Formation_Items.Dock = DockStyle.Fill;
	// The key constructor clears this page and adds a loaded list in its place, so this blank list
	// is kept only for new records.
	tp_Formation_Items.Controls.Add(uc_Formation_Items);

		// A blank record counts as changed from the start, so ChangesPending reports it before any
		// edit.
		changesMade = true;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public Formations(string key) : this()
	{
		// Parsing the key first means a string that is not a Guid throws FormatException before
		// any read.
		keyVal = new Guid(key);

 		 object[] obj;
		 // The read returns rows as nested arrays. Fields are read below by index in this column
		 // order: ID, TeamID, Name, Description, BatsmanType, BowlerArm, BowlerTypeID.
		 obj = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{"ID","TeamID","Name","Description","BatsmanType","BowlerArm","BowlerTypeID"},"Formation","ID = '" + key + "'");
		 // If no row matches, obj stays the empty outer array and the index reads below throw.
		 if (obj.Length > 0) obj = (object[])obj[0];

		 // Values are matched as strings because the combo values were stored as strings.
		 cb_TeamID.SelectedValue = obj[1].ToString();
		 tb_Name.Text = obj[2].ToString();
		 tb_Description.Text = obj[3].ToString();
		 cb_BatsmanType.SelectedValue = obj[4].ToString();
		 cb_BowlerArm.SelectedValue = obj[5].ToString();
		 cb_BowlerTypeID.SelectedValue = obj[6].ToString();

		 //Child Records.
 uc_Formation_Items = new Formation_Items(GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{"ID","FormationID","PlayerID","PositionID"},"FormationElement","FormationID = '" + obj[0].ToString()  + "'"));
    uc_Formation_Items.Dock = DockStyle.Fill;
	// Removes the blank list added by the parameterless constructor, so the page holds only the
	// loaded one.
	tp_Formation_Items.Controls.Clear();
	tp_Formation_Items.Controls.Add(uc_Formation_Items);
		 // Filling the controls above fires GenericItem_Changed, so the flag is reset only after
		 // loading.
		 changesMade = false;
	}


	#region Combo Box Methods

	/// <summary>
	/// Adds default values to the combo box
	/// </summary>
	private void AddDefaultValues_TeamID() {
		// Element 0 of the lookup result is used both as the display column and as the sort key;
		// element 1 is appended after the table name in the read below.
		object[] lookup_obj = BrineBex.ModelEngine.FolderTools.FolderEngine.DecryptDisplayCode("Name","Team");
		// Reads every Team row with an empty filter, giving display text and ID pairs in ascending
		// display order.
		object[] objArr = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{lookup_obj[0].ToString(),"Team.ID"},"Team " + lookup_obj[1].ToString(), "",lookup_obj[0].ToString() + " asc");
		cb_TeamID.Items.Clear();

		// One entry per row; zero rows give an empty combo.
		DisplayValueObject[] dvo = new DisplayValueObject[objArr.Length];
		for (int i = 0 ; i < objArr.Length ; i++)
		{
			object[] obj = (object[])objArr[i];
			// The second column must hold a Guid or this cast throws. It is stored as a string so
			// that string keys from the database and from ParentKey match it.
			dvo[i] = new DisplayValueObject(obj[0].ToString(), ((Guid)obj[1]).ToString());
		}
		cb_TeamID.DataSource = dvo;
		cb_TeamID.DisplayMember = "Display";
		cb_TeamID.ValueMember = "Value";
	}
	/// <summary>
	/// Same steps as the Team fill, using the "String" display code over BowlerType.
	/// </summary>
	private void AddDefaultValues_BowlerTypeID() {
		object[] lookup_obj = BrineBex.ModelEngine.FolderTools.FolderEngine.DecryptDisplayCode("String","BowlerType");
		object[] objArr = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{lookup_obj[0].ToString(),"BowlerType.ID"},"BowlerType " + lookup_obj[1].ToString(), "",lookup_obj[0].ToString() + " asc");
		cb_BowlerTypeID.Items.Clear();

		DisplayValueObject[] dvo = new DisplayValueObject[objArr.Length];
		for (int i = 0 ; i < objArr.Length ; i++)
		{
			object[] obj = (object[])objArr[i];
			dvo[i] = new DisplayValueObject(obj[0].ToString(), ((Guid)obj[1]).ToString());
		}
		cb_BowlerTypeID.DataSource = dvo;
		cb_BowlerTypeID.DisplayMember = "Display";
		cb_BowlerTypeID.ValueMember = "Value";
	}

	/// <summary>
	/// The codes "RH" and "LH" are what Save stores and what the key constructor matches when
	/// loading.
	/// </summary>
	private void AddDefaultValues_BatsmanType() {
		DisplayValueObject[] dvo = new DisplayValueObject[]{
			 new DisplayValueObject("Right Handed","RH"),
			 new DisplayValueObject("Left Handed","LH")
		};
		cb_BatsmanType.DataSource = dvo;
		cb_BatsmanType.DisplayMember = "Display";
		cb_BatsmanType.ValueMember = "Value";
	}

	/// <summary>
	/// Each value joins a hand code and an over/around code with a comma. For example, "Left Arm,
	/// Around" stores "LH,AW".
	/// </summary>
	private void AddDefaultValues_BowlerArm() {
		DisplayValueObject[] dvo = new DisplayValueObject[]{
			 new DisplayValueObject("Right Arm, Over","RH,OW"),
			 new DisplayValueObject("Right Arm, Around","RH,AW"),
			 new DisplayValueObject("Left Arm, Over","LH,OW"),
			 new DisplayValueObject("Left Arm, Around","LH,AW")
		};
		cb_BowlerArm.DataSource = dvo;
		cb_BowlerArm.DisplayMember = "Display";
		cb_BowlerArm.ValueMember = "Value";
	}
	#endregion





    /// <summary>
    /// Builds three tabs in the order details, map, items. The details fields sit in a two-column
    /// table, with labels in column 0 and inputs in column 1. The 750x750 map panel holds the
    /// docked field image and 41 markers, each 15x15 at a fixed pixel location and each wired to
    /// pb_Position_Click. The field image is added to panel1 last, so it sits behind every marker.
    /// </summary>
    private void InitializeComponent()
    {
        this.lbl_TeamID = new System.Windows.Forms.Label();
        this.cb_TeamID = new System.Windows.Forms.ComboBox();
        this.lbl_Name = new System.Windows.Forms.Label();
        this.tb_Name = new System.Windows.Forms.TextBox();
        this.lbl_Description = new System.Windows.Forms.Label();
        this.tb_Description = new System.Windows.Forms.TextBox();
        this.lbl_BatsmanType = new System.Windows.Forms.Label();
        this.cb_BatsmanType = new System.Windows.Forms.ComboBox();
        this.lbl_BowlerArm = new System.Windows.Forms.Label();
        this.cb_BowlerArm = new System.Windows.Forms.ComboBox();
        this.lbl_BowlerTypeID = new System.Windows.Forms.Label();
        this.cb_BowlerTypeID = new System.Windows.Forms.ComboBox();
        this.tp_Formations = new System.Windows.Forms.TabPage();
        this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.tp_Formation_Items = new System.Windows.Forms.TabPage();
        this._tabControl = new System.Windows.Forms.TabControl();
        this.tp_Formation_Map = new System.Windows.Forms.TabPage();
        this.panel1 = new System.Windows.Forms.Panel();
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        this.pb_WicketKeeper = new System.Windows.Forms.PictureBox();
        this.pb_LongStop = new System.Windows.Forms.PictureBox();
        this.pb_DeepMidOff = new System.Windows.Forms.PictureBox();
        this.pb_MidOn = new System.Windows.Forms.PictureBox();
        this.pb_SillyMidOff = new System.Windows.Forms.PictureBox();
        this.pb_ShortFineLeg = new System.Windows.Forms.PictureBox();
        this.pb_FlySlip = new System.Windows.Forms.PictureBox();
        this.pb_CowCorner = new System.Windows.Forms.PictureBox();
        this.pb_FineLeg = new System.Windows.Forms.PictureBox();
        this.pb_Slip3 = new System.Windows.Forms.PictureBox();
        this.pb_Slip4 = new System.Windows.Forms.PictureBox();
        this.pb_Slip2 = new System.Windows.Forms.PictureBox();
        this.pb_Slip1 = new System.Windows.Forms.PictureBox();
        this.pb_Gully = new System.Windows.Forms.PictureBox();
        this.pb_Bowler = new System.Windows.Forms.PictureBox();
        this.pb_Cover = new System.Windows.Forms.PictureBox();
        this.pb_Point = new System.Windows.Forms.PictureBox();
        this.pb_DeepCover = new System.Windows.Forms.PictureBox();
        this.pb_DeepMidWicket = new System.Windows.Forms.PictureBox();
        this.pb_BackwardPoint = new System.Windows.Forms.PictureBox();
        this.pb_MidWicket = new System.Windows.Forms.PictureBox();
        this.pb_DeepMidOn = new System.Windows.Forms.PictureBox();
        this.pb_MidOff = new System.Windows.Forms.PictureBox();
        this.pb_StraightHit = new System.Windows.Forms.PictureBox();
        this.pb_CoverPoint = new System.Windows.Forms.PictureBox();
        this.pb_SquareLeg = new System.Windows.Forms.PictureBox();
        this.pb_ShortMidOff = new System.Windows.Forms.PictureBox();
        this.pb_ThirdMan = new System.Windows.Forms.PictureBox();
        this.pb_LegSlip = new System.Windows.Forms.PictureBox();
        this.pb_DeepBackwardPoint = new System.Windows.Forms.PictureBox();
        this.pb_LongOff = new System.Windows.Forms.PictureBox();
        this.pb_SillyMidOn = new System.Windows.Forms.PictureBox();
        this.pb_LongLeg = new System.Windows.Forms.PictureBox();
        this.pb_ExtraCover = new System.Windows.Forms.PictureBox();
        this.pb_LongOn = new System.Windows.Forms.PictureBox();
        this.pb_SillyPoint = new System.Windows.Forms.PictureBox();
        this.pb_DeepExtraCover = new System.Windows.Forms.PictureBox();
        this.pb_ShortLeg = new System.Windows.Forms.PictureBox();
        this.pb_DeepSquareLeg = new System.Windows.Forms.PictureBox();
        this.pb_ShortBackwardSquareLeg = new System.Windows.Forms.PictureBox();
        this.pb_Sweeper = new System.Windows.Forms.PictureBox();
        this.tp_Formations.SuspendLayout();
        this._tableLayoutPanel.SuspendLayout();
        this._tabControl.SuspendLayout();
        this.tp_Formation_Map.SuspendLayout();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_WicketKeeper)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_LongStop)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepMidOff)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_MidOn)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_SillyMidOff)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ShortFineLeg)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_FlySlip)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_CowCorner)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_FineLeg)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Slip3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Slip4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Slip2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Slip1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Gully)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Bowler)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Cover)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Point)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepCover)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepMidWicket)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_BackwardPoint)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_MidWicket)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepMidOn)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_MidOff)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_StraightHit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_CoverPoint)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_SquareLeg)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ShortMidOff)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ThirdMan)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_LegSlip)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepBackwardPoint)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_LongOff)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_SillyMidOn)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_LongLeg)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ExtraCover)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_LongOn)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_SillyPoint)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepExtraCover)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ShortLeg)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepSquareLeg)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ShortBackwardSquareLeg)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Sweeper)).BeginInit();
        this.SuspendLayout();
        // 
        // lbl_TeamID
        // 
        this.lbl_TeamID.AutoSize = true;
        this.lbl_TeamID.Location = new System.Drawing.Point(3, 0);
        this.lbl_TeamID.Name = "lbl_TeamID";
        this.lbl_TeamID.Size = new System.Drawing.Size(45, 13);
        this.lbl_TeamID.TabIndex = 0;
        this.lbl_TeamID.Text = "Team";
        // 
        // cb_TeamID
        // 
        this.cb_TeamID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_TeamID.Location = new System.Drawing.Point(83, 3);
        this.cb_TeamID.Name = "cb_TeamID";
        this.cb_TeamID.Size = new System.Drawing.Size(250, 21);
        this.cb_TeamID.TabIndex = 1;
        this.cb_TeamID.SelectedIndexChanged += new System.EventHandler(this.GenericItem_Changed);
        // 
        // lbl_Name
        // 
        this.lbl_Name.AutoSize = true;
        this.lbl_Name.Location = new System.Drawing.Point(3, 27);
        this.lbl_Name.Name = "lbl_Name";
        this.lbl_Name.Size = new System.Drawing.Size(35, 13);
        this.lbl_Name.TabIndex = 2;
        this.lbl_Name.Text = "Name";
        // 
        // tb_Name
        // 
        this.tb_Name.Location = new System.Drawing.Point(83, 30);
        this.tb_Name.MaxLength = 255;
        this.tb_Name.Multiline = true;
        this.tb_Name.Name = "tb_Name";
        this.tb_Name.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.tb_Name.Size = new System.Drawing.Size(250, 60);
        this.tb_Name.TabIndex = 3;
        this.tb_Name.TextChanged += new System.EventHandler(this.GenericItem_Changed);
        // 
        // lbl_Description
        // 
        this.lbl_Description.AutoSize = true;
        this.lbl_Description.Location = new System.Drawing.Point(3, 93);
        this.lbl_Description.Name = "lbl_Description";
        this.lbl_Description.Size = new System.Drawing.Size(60, 13);
        this.lbl_Description.TabIndex = 4;
        this.lbl_Description.Text = "Description";
        // 
        // tb_Description
        // 
        this.tb_Description.Location = new System.Drawing.Point(83, 96);
        this.tb_Description.MaxLength = 255;
        this.tb_Description.Multiline = true;
        this.tb_Description.Name = "tb_Description";
        this.tb_Description.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.tb_Description.Size = new System.Drawing.Size(250, 60);
        this.tb_Description.TabIndex = 5;
        this.tb_Description.TextChanged += new System.EventHandler(this.GenericItem_Changed);
        // 
        // lbl_BatsmanType
        // 
        this.lbl_BatsmanType.AutoSize = true;
        this.lbl_BatsmanType.Location = new System.Drawing.Point(3, 159);
        this.lbl_BatsmanType.Name = "lbl_BatsmanType";
        this.lbl_BatsmanType.Size = new System.Drawing.Size(72, 13);
        this.lbl_BatsmanType.TabIndex = 6;
        this.lbl_BatsmanType.Text = "Batsman Type";
        // 
        // cb_BatsmanType
        // 
        this.cb_BatsmanType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_BatsmanType.Location = new System.Drawing.Point(83, 162);
        this.cb_BatsmanType.Name = "cb_BatsmanType";
        this.cb_BatsmanType.Size = new System.Drawing.Size(250, 21);
        this.cb_BatsmanType.TabIndex = 7;
        this.cb_BatsmanType.SelectedIndexChanged += new System.EventHandler(this.GenericItem_Changed);
        // 
        // lbl_BowlerArm
        // 
        this.lbl_BowlerArm.AutoSize = true;
        this.lbl_BowlerArm.Location = new System.Drawing.Point(3, 186);
        this.lbl_BowlerArm.Name = "lbl_BowlerArm";
        this.lbl_BowlerArm.Size = new System.Drawing.Size(57, 13);
        this.lbl_BowlerArm.TabIndex = 8;
        this.lbl_BowlerArm.Text = "Bowler Arm";
        // 
        // cb_BowlerArm
        // 
        this.cb_BowlerArm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_BowlerArm.Location = new System.Drawing.Point(83, 189);
        this.cb_BowlerArm.Name = "cb_BowlerArm";
        this.cb_BowlerArm.Size = new System.Drawing.Size(250, 21);
        this.cb_BowlerArm.TabIndex = 9;
        this.cb_BowlerArm.SelectedIndexChanged += new System.EventHandler(this.GenericItem_Changed);
        // 
        // lbl_BowlerTypeID
        // 
        this.lbl_BowlerTypeID.AutoSize = true;
        this.lbl_BowlerTypeID.Location = new System.Drawing.Point(3, 213);
        this.lbl_BowlerTypeID.Name = "lbl_BowlerTypeID";
        this.lbl_BowlerTypeID.Size = new System.Drawing.Size(74, 13);
        this.lbl_BowlerTypeID.TabIndex = 10;
        this.lbl_BowlerTypeID.Text = "Bowler Type";
        // 
        // cb_BowlerTypeID
        // 
        this.cb_BowlerTypeID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_BowlerTypeID.Location = new System.Drawing.Point(83, 216);
        this.cb_BowlerTypeID.Name = "cb_BowlerTypeID";
        this.cb_BowlerTypeID.Size = new System.Drawing.Size(250, 21);
        this.cb_BowlerTypeID.TabIndex = 11;
        this.cb_BowlerTypeID.SelectedIndexChanged += new System.EventHandler(this.GenericItem_Changed);
        // 
        // tp_Formations
        // 
        this.tp_Formations.Controls.Add(this._tableLayoutPanel);
        this.tp_Formations.Location = new System.Drawing.Point(4, 22);
        this.tp_Formations.Name = "tp_Formations";
        this.tp_Formations.Padding = new System.Windows.Forms.Padding(3);
        this.tp_Formations.Size = new System.Drawing.Size(1079, 812);
        this.tp_Formations.TabIndex = 0;
        this.tp_Formations.Text = "Formations";
        this.tp_Formations.UseVisualStyleBackColor = true;
        // 
        // _tableLayoutPanel
        // 
        this._tableLayoutPanel.AutoScroll = true;
        this._tableLayoutPanel.AutoSize = true;
        this._tableLayoutPanel.ColumnCount = 2;
        this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this._tableLayoutPanel.Controls.Add(this.lbl_TeamID, 0, 0);
        this._tableLayoutPanel.Controls.Add(this.cb_TeamID, 1, 0);
        this._tableLayoutPanel.Controls.Add(this.lbl_Name, 0, 1);
        this._tableLayoutPanel.Controls.Add(this.tb_Name, 1, 1);
        this._tableLayoutPanel.Controls.Add(this.lbl_Description, 0, 2);
        this._tableLayoutPanel.Controls.Add(this.tb_Description, 1, 2);
        this._tableLayoutPanel.Controls.Add(this.lbl_BatsmanType, 0, 3);
        this._tableLayoutPanel.Controls.Add(this.cb_BatsmanType, 1, 3);
        this._tableLayoutPanel.Controls.Add(this.lbl_BowlerArm, 0, 4);
        this._tableLayoutPanel.Controls.Add(this.cb_BowlerArm, 1, 4);
        this._tableLayoutPanel.Controls.Add(this.lbl_BowlerTypeID, 0, 5);
        this._tableLayoutPanel.Controls.Add(this.cb_BowlerTypeID, 1, 5);
        this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this._tableLayoutPanel.Location = new System.Drawing.Point(3, 3);
        this._tableLayoutPanel.Name = "_tableLayoutPanel";
        this._tableLayoutPanel.RowCount = 7;
        this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tableLayoutPanel.Size = new System.Drawing.Size(1073, 806);
        this._tableLayoutPanel.TabIndex = 0;
        // 
        // tp_Formation_Items
        // 
        this.tp_Formation_Items.Location = new System.Drawing.Point(4, 22);
        this.tp_Formation_Items.Name = "tp_Formation_Items";
        this.tp_Formation_Items.Padding = new System.Windows.Forms.Padding(3);
        this.tp_Formation_Items.Size = new System.Drawing.Size(576, 538);
        this.tp_Formation_Items.TabIndex = 1;
        this.tp_Formation_Items.Text = "Formation Items";
        this.tp_Formation_Items.UseVisualStyleBackColor = true;
        // 
        // _tabControl
        // 
        this._tabControl.Controls.Add(this.tp_Formations);
        this._tabControl.Controls.Add(this.tp_Formation_Map);
        this._tabControl.Controls.Add(this.tp_Formation_Items);
        this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this._tabControl.Location = new System.Drawing.Point(0, 0);
        this._tabControl.Name = "_tabControl";
        this._tabControl.SelectedIndex = 0;
        this._tabControl.Size = new System.Drawing.Size(1087, 838);
        this._tabControl.TabIndex = 0;
        // 
        // tp_Formation_Map
        // 
        this.tp_Formation_Map.AutoScroll = true;
        this.tp_Formation_Map.Controls.Add(this.panel1);
        this.tp_Formation_Map.Location = new System.Drawing.Point(4, 22);
        this.tp_Formation_Map.Name = "tp_Formation_Map";
        this.tp_Formation_Map.Padding = new System.Windows.Forms.Padding(3);
        this.tp_Formation_Map.Size = new System.Drawing.Size(1079, 812);
        this.tp_Formation_Map.TabIndex = 1;
        this.tp_Formation_Map.Text = "Map";
        this.tp_Formation_Map.UseVisualStyleBackColor = true;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.pb_Sweeper);
        this.panel1.Controls.Add(this.pb_ShortBackwardSquareLeg);
        this.panel1.Controls.Add(this.pb_DeepSquareLeg);
        this.panel1.Controls.Add(this.pb_ShortLeg);
        this.panel1.Controls.Add(this.pb_DeepExtraCover);
        this.panel1.Controls.Add(this.pb_SillyPoint);
        this.panel1.Controls.Add(this.pb_LongOn);
        this.panel1.Controls.Add(this.pb_ExtraCover);
        this.panel1.Controls.Add(this.pb_LongLeg);
        this.panel1.Controls.Add(this.pb_SillyMidOn);
        this.panel1.Controls.Add(this.pb_LongOff);
        this.panel1.Controls.Add(this.pb_DeepBackwardPoint);
        this.panel1.Controls.Add(this.pb_LegSlip);
        this.panel1.Controls.Add(this.pb_ThirdMan);
        this.panel1.Controls.Add(this.pb_ShortMidOff);
        this.panel1.Controls.Add(this.pb_SquareLeg);
        this.panel1.Controls.Add(this.pb_CoverPoint);
        this.panel1.Controls.Add(this.pb_StraightHit);
        this.panel1.Controls.Add(this.pb_MidOff);
        this.panel1.Controls.Add(this.pb_DeepMidOn);
        this.panel1.Controls.Add(this.pb_MidWicket);
        this.panel1.Controls.Add(this.pb_BackwardPoint);
        this.panel1.Controls.Add(this.pb_DeepMidWicket);
        this.panel1.Controls.Add(this.pb_DeepCover);
        this.panel1.Controls.Add(this.pb_Point);
        this.panel1.Controls.Add(this.pb_Cover);
        this.panel1.Controls.Add(this.pb_Bowler);
        this.panel1.Controls.Add(this.pb_Gully);
        this.panel1.Controls.Add(this.pb_Slip1);
        this.panel1.Controls.Add(this.pb_Slip2);
        this.panel1.Controls.Add(this.pb_Slip4);
        this.panel1.Controls.Add(this.pb_Slip3);
        this.panel1.Controls.Add(this.pb_FineLeg);
        this.panel1.Controls.Add(this.pb_CowCorner);
        this.panel1.Controls.Add(this.pb_FlySlip);
        this.panel1.Controls.Add(this.pb_ShortFineLeg);
        this.panel1.Controls.Add(this.pb_SillyMidOff);
        this.panel1.Controls.Add(this.pb_MidOn);
        this.panel1.Controls.Add(this.pb_DeepMidOff);
        this.panel1.Controls.Add(this.pb_LongStop);
        this.panel1.Controls.Add(this.pb_WicketKeeper);
        this.panel1.Controls.Add(this.pictureBox1);
        this.panel1.Location = new System.Drawing.Point(6, 6);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(750, 750);
        this.panel1.TabIndex = 0;
        // 
        // pictureBox1
        // 
        this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pictureBox1.Image = this.img_field;
        this.pictureBox1.Location = new System.Drawing.Point(0, 0);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(750, 750);
        this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.pictureBox1.TabIndex = 0;
        this.pictureBox1.TabStop = false;
        // 
        // pb_WicketKeeper
        // 
        this.pb_WicketKeeper.Image = this.img_position_empty;
        this.pb_WicketKeeper.Location = new System.Drawing.Point(362, 247);
        this.pb_WicketKeeper.Name = "pb_WicketKeeper";
        this.pb_WicketKeeper.Size = new System.Drawing.Size(15, 15);
        this.pb_WicketKeeper.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_WicketKeeper.TabIndex = 1;
        this.pb_WicketKeeper.TabStop = false;
        this.pb_WicketKeeper.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_LongStop
        // 
        this.pb_LongStop.Image = this.img_position_empty;
        this.pb_LongStop.Location = new System.Drawing.Point(363, 157);
        this.pb_LongStop.Name = "pb_LongStop";
        this.pb_LongStop.Size = new System.Drawing.Size(15, 15);
        this.pb_LongStop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_LongStop.TabIndex = 2;
        this.pb_LongStop.TabStop = false;
        this.pb_LongStop.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_DeepMidOff
        // 
        this.pb_DeepMidOff.Image = this.img_position_empty;
        this.pb_DeepMidOff.Location = new System.Drawing.Point(238, 489);
        this.pb_DeepMidOff.Name = "pb_DeepMidOff";
        this.pb_DeepMidOff.Size = new System.Drawing.Size(15, 15);
        this.pb_DeepMidOff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_DeepMidOff.TabIndex = 3;
        this.pb_DeepMidOff.TabStop = false;
        this.pb_DeepMidOff.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_MidOn
        // 
        this.pb_MidOn.Image = this.img_position_empty;
        this.pb_MidOn.Location = new System.Drawing.Point(444, 427);
        this.pb_MidOn.Name = "pb_MidOn";
        this.pb_MidOn.Size = new System.Drawing.Size(15, 15);
        this.pb_MidOn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_MidOn.TabIndex = 4;
        this.pb_MidOn.TabStop = false;
        this.pb_MidOn.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_SillyMidOff
        // 
        this.pb_SillyMidOff.Image = this.img_position_empty;
        this.pb_SillyMidOff.Location = new System.Drawing.Point(310, 324);
        this.pb_SillyMidOff.Name = "pb_SillyMidOff";
        this.pb_SillyMidOff.Size = new System.Drawing.Size(15, 15);
        this.pb_SillyMidOff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_SillyMidOff.TabIndex = 5;
        this.pb_SillyMidOff.TabStop = false;
        this.pb_SillyMidOff.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_ShortFineLeg
        // 
        this.pb_ShortFineLeg.Image = this.img_position_empty;
        this.pb_ShortFineLeg.Location = new System.Drawing.Point(434, 222);
        this.pb_ShortFineLeg.Name = "pb_ShortFineLeg";
        this.pb_ShortFineLeg.Size = new System.Drawing.Size(15, 15);
        this.pb_ShortFineLeg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_ShortFineLeg.TabIndex = 6;
        this.pb_ShortFineLeg.TabStop = false;
        this.pb_ShortFineLeg.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_FlySlip
        // 
        this.pb_FlySlip.Image = this.img_position_empty;
        this.pb_FlySlip.Location = new System.Drawing.Point(307, 236);
        this.pb_FlySlip.Name = "pb_FlySlip";
        this.pb_FlySlip.Size = new System.Drawing.Size(15, 15);
        this.pb_FlySlip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_FlySlip.TabIndex = 7;
        this.pb_FlySlip.TabStop = false;
        this.pb_FlySlip.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_CowCorner
        // 
        this.pb_CowCorner.Image = this.img_position_empty;
        this.pb_CowCorner.Location = new System.Drawing.Point(695, 499);
        this.pb_CowCorner.Name = "pb_CowCorner";
        this.pb_CowCorner.Size = new System.Drawing.Size(15, 15);
        this.pb_CowCorner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_CowCorner.TabIndex = 8;
        this.pb_CowCorner.TabStop = false;
        this.pb_CowCorner.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_FineLeg
        // 
        this.pb_FineLeg.Image = this.img_position_empty;
        this.pb_FineLeg.Location = new System.Drawing.Point(517, 167);
        this.pb_FineLeg.Name = "pb_FineLeg";
        this.pb_FineLeg.Size = new System.Drawing.Size(15, 15);
        this.pb_FineLeg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_FineLeg.TabIndex = 9;
        this.pb_FineLeg.TabStop = false;
        this.pb_FineLeg.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_Slip3
        // 
        this.pb_Slip3.Image = this.img_position_empty;
        this.pb_Slip3.Location = new System.Drawing.Point(322, 252);
        this.pb_Slip3.Name = "pb_Slip3";
        this.pb_Slip3.Size = new System.Drawing.Size(15, 15);
        this.pb_Slip3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_Slip3.TabIndex = 10;
        this.pb_Slip3.TabStop = false;
        this.pb_Slip3.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_Slip4
        // 
        this.pb_Slip4.Image = this.img_position_empty;
        this.pb_Slip4.Location = new System.Drawing.Point(306, 257);
        this.pb_Slip4.Name = "pb_Slip4";
        this.pb_Slip4.Size = new System.Drawing.Size(15, 15);
        this.pb_Slip4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_Slip4.TabIndex = 11;
        this.pb_Slip4.TabStop = false;
        this.pb_Slip4.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_Slip2
        // 
        this.pb_Slip2.Image = this.img_position_empty;
        this.pb_Slip2.Location = new System.Drawing.Point(337, 247);
        this.pb_Slip2.Name = "pb_Slip2";
        this.pb_Slip2.Size = new System.Drawing.Size(15, 15);
        this.pb_Slip2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_Slip2.TabIndex = 12;
        this.pb_Slip2.TabStop = false;
        this.pb_Slip2.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_Slip1
        // 
        this.pb_Slip1.Image = this.img_position_empty;
        this.pb_Slip1.Location = new System.Drawing.Point(347, 237);
        this.pb_Slip1.Name = "pb_Slip1";
        this.pb_Slip1.Size = new System.Drawing.Size(15, 15);
        this.pb_Slip1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_Slip1.TabIndex = 13;
        this.pb_Slip1.TabStop = false;
        this.pb_Slip1.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_Gully
        // 
        this.pb_Gully.Image = this.img_position_empty;
        this.pb_Gully.Location = new System.Drawing.Point(285, 267);
        this.pb_Gully.Name = "pb_Gully";
        this.pb_Gully.Size = new System.Drawing.Size(15, 15);
        this.pb_Gully.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_Gully.TabIndex = 14;
        this.pb_Gully.TabStop = false;
        this.pb_Gully.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_Bowler
        // 
        this.pb_Bowler.Image = this.img_position_empty;
        this.pb_Bowler.Location = new System.Drawing.Point(362, 418);
        this.pb_Bowler.Name = "pb_Bowler";
        this.pb_Bowler.Size = new System.Drawing.Size(15, 15);
        this.pb_Bowler.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_Bowler.TabIndex = 15;
        this.pb_Bowler.TabStop = false;
        this.pb_Bowler.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_Cover
        // 
        this.pb_Cover.Image = this.img_position_empty;
        this.pb_Cover.Location = new System.Drawing.Point(152, 361);
        this.pb_Cover.Name = "pb_Cover";
        this.pb_Cover.Size = new System.Drawing.Size(15, 15);
        this.pb_Cover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_Cover.TabIndex = 16;
        this.pb_Cover.TabStop = false;
        this.pb_Cover.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_Point
        // 
        this.pb_Point.Image = this.img_position_empty;
        this.pb_Point.Location = new System.Drawing.Point(175, 291);
        this.pb_Point.Name = "pb_Point";
        this.pb_Point.Size = new System.Drawing.Size(15, 15);
        this.pb_Point.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_Point.TabIndex = 17;
        this.pb_Point.TabStop = false;
        this.pb_Point.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_DeepCover
        // 
        this.pb_DeepCover.Image = this.img_position_empty;
        this.pb_DeepCover.Location = new System.Drawing.Point(3, 418);
        this.pb_DeepCover.Name = "pb_DeepCover";
        this.pb_DeepCover.Size = new System.Drawing.Size(15, 15);
        this.pb_DeepCover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_DeepCover.TabIndex = 18;
        this.pb_DeepCover.TabStop = false;
        this.pb_DeepCover.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_DeepMidWicket
        // 
        this.pb_DeepMidWicket.Image = this.img_position_empty;
        this.pb_DeepMidWicket.Location = new System.Drawing.Point(732, 374);
        this.pb_DeepMidWicket.Name = "pb_DeepMidWicket";
        this.pb_DeepMidWicket.Size = new System.Drawing.Size(15, 15);
        this.pb_DeepMidWicket.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_DeepMidWicket.TabIndex = 19;
        this.pb_DeepMidWicket.TabStop = false;
        this.pb_DeepMidWicket.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_BackwardPoint
        // 
        this.pb_BackwardPoint.Image = this.img_position_empty;
        this.pb_BackwardPoint.Location = new System.Drawing.Point(207, 262);
        this.pb_BackwardPoint.Name = "pb_BackwardPoint";
        this.pb_BackwardPoint.Size = new System.Drawing.Size(15, 15);
        this.pb_BackwardPoint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_BackwardPoint.TabIndex = 20;
        this.pb_BackwardPoint.TabStop = false;
        this.pb_BackwardPoint.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_MidWicket
        // 
        this.pb_MidWicket.Image = this.img_position_empty;
        this.pb_MidWicket.Location = new System.Drawing.Point(566, 342);
        this.pb_MidWicket.Name = "pb_MidWicket";
        this.pb_MidWicket.Size = new System.Drawing.Size(15, 15);
        this.pb_MidWicket.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_MidWicket.TabIndex = 21;
        this.pb_MidWicket.TabStop = false;
        this.pb_MidWicket.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_DeepMidOn
        // 
        this.pb_DeepMidOn.Image = this.img_position_empty;
        this.pb_DeepMidOn.Location = new System.Drawing.Point(467, 499);
        this.pb_DeepMidOn.Name = "pb_DeepMidOn";
        this.pb_DeepMidOn.Size = new System.Drawing.Size(15, 15);
        this.pb_DeepMidOn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_DeepMidOn.TabIndex = 22;
        this.pb_DeepMidOn.TabStop = false;
        this.pb_DeepMidOn.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_MidOff
        // 
        this.pb_MidOff.Image = this.img_position_empty;
        this.pb_MidOff.Location = new System.Drawing.Point(270, 427);
        this.pb_MidOff.Name = "pb_MidOff";
        this.pb_MidOff.Size = new System.Drawing.Size(15, 15);
        this.pb_MidOff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_MidOff.TabIndex = 23;
        this.pb_MidOff.TabStop = false;
        this.pb_MidOff.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_StraightHit
        // 
        this.pb_StraightHit.Image = this.img_position_empty;
        this.pb_StraightHit.Location = new System.Drawing.Point(362, 631);
        this.pb_StraightHit.Name = "pb_StraightHit";
        this.pb_StraightHit.Size = new System.Drawing.Size(15, 15);
        this.pb_StraightHit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_StraightHit.TabIndex = 24;
        this.pb_StraightHit.TabStop = false;
        this.pb_StraightHit.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_CoverPoint
        // 
        this.pb_CoverPoint.Image = this.img_position_empty;
        this.pb_CoverPoint.Location = new System.Drawing.Point(161, 324);
        this.pb_CoverPoint.Name = "pb_CoverPoint";
        this.pb_CoverPoint.Size = new System.Drawing.Size(15, 15);
        this.pb_CoverPoint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_CoverPoint.TabIndex = 25;
        this.pb_CoverPoint.TabStop = false;
        this.pb_CoverPoint.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_SquareLeg
        // 
        this.pb_SquareLeg.Image = this.img_position_empty;
        this.pb_SquareLeg.Location = new System.Drawing.Point(542, 281);
        this.pb_SquareLeg.Name = "pb_SquareLeg";
        this.pb_SquareLeg.Size = new System.Drawing.Size(15, 15);
        this.pb_SquareLeg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_SquareLeg.TabIndex = 26;
        this.pb_SquareLeg.TabStop = false;
        this.pb_SquareLeg.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_ShortMidOff
        // 
        this.pb_ShortMidOff.Image = this.img_position_empty;
        this.pb_ShortMidOff.Location = new System.Drawing.Point(294, 374);
        this.pb_ShortMidOff.Name = "pb_ShortMidOff";
        this.pb_ShortMidOff.Size = new System.Drawing.Size(15, 15);
        this.pb_ShortMidOff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_ShortMidOff.TabIndex = 27;
        this.pb_ShortMidOff.TabStop = false;
        this.pb_ShortMidOff.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_ThirdMan
        // 
        this.pb_ThirdMan.Image = this.img_position_empty;
        this.pb_ThirdMan.Location = new System.Drawing.Point(238, 157);
        this.pb_ThirdMan.Name = "pb_ThirdMan";
        this.pb_ThirdMan.Size = new System.Drawing.Size(15, 15);
        this.pb_ThirdMan.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_ThirdMan.TabIndex = 28;
        this.pb_ThirdMan.TabStop = false;
        this.pb_ThirdMan.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_LegSlip
        // 
        this.pb_LegSlip.Image = this.img_position_empty;
        this.pb_LegSlip.Location = new System.Drawing.Point(393, 242);
        this.pb_LegSlip.Name = "pb_LegSlip";
        this.pb_LegSlip.Size = new System.Drawing.Size(15, 15);
        this.pb_LegSlip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_LegSlip.TabIndex = 29;
        this.pb_LegSlip.TabStop = false;
        this.pb_LegSlip.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_DeepBackwardPoint
        // 
        this.pb_DeepBackwardPoint.Image = this.img_position_empty;
        this.pb_DeepBackwardPoint.Location = new System.Drawing.Point(79, 237);
        this.pb_DeepBackwardPoint.Name = "pb_DeepBackwardPoint";
        this.pb_DeepBackwardPoint.Size = new System.Drawing.Size(15, 15);
        this.pb_DeepBackwardPoint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_DeepBackwardPoint.TabIndex = 30;
        this.pb_DeepBackwardPoint.TabStop = false;
        this.pb_DeepBackwardPoint.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_LongOff
        // 
        this.pb_LongOff.Image = this.img_position_empty;
        this.pb_LongOff.Location = new System.Drawing.Point(190, 609);
        this.pb_LongOff.Name = "pb_LongOff";
        this.pb_LongOff.Size = new System.Drawing.Size(15, 15);
        this.pb_LongOff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_LongOff.TabIndex = 31;
        this.pb_LongOff.TabStop = false;
        this.pb_LongOff.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_SillyMidOn
        // 
        this.pb_SillyMidOn.Image = this.img_position_empty;
        this.pb_SillyMidOn.Location = new System.Drawing.Point(410, 322);
        this.pb_SillyMidOn.Name = "pb_SillyMidOn";
        this.pb_SillyMidOn.Size = new System.Drawing.Size(15, 15);
        this.pb_SillyMidOn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_SillyMidOn.TabIndex = 32;
        this.pb_SillyMidOn.TabStop = false;
        this.pb_SillyMidOn.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_LongLeg
        // 
        this.pb_LongLeg.Image = this.img_position_empty;
        this.pb_LongLeg.Location = new System.Drawing.Point(598, 202);
        this.pb_LongLeg.Name = "pb_LongLeg";
        this.pb_LongLeg.Size = new System.Drawing.Size(15, 15);
        this.pb_LongLeg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_LongLeg.TabIndex = 33;
        this.pb_LongLeg.TabStop = false;
        this.pb_LongLeg.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_ExtraCover
        // 
        this.pb_ExtraCover.Image = this.img_position_empty;
        this.pb_ExtraCover.Location = new System.Drawing.Point(161, 418);
        this.pb_ExtraCover.Name = "pb_ExtraCover";
        this.pb_ExtraCover.Size = new System.Drawing.Size(15, 15);
        this.pb_ExtraCover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_ExtraCover.TabIndex = 34;
        this.pb_ExtraCover.TabStop = false;
        this.pb_ExtraCover.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_LongOn
        // 
        this.pb_LongOn.Image = this.img_position_empty;
        this.pb_LongOn.Location = new System.Drawing.Point(518, 614);
        this.pb_LongOn.Name = "pb_LongOn";
        this.pb_LongOn.Size = new System.Drawing.Size(15, 15);
        this.pb_LongOn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_LongOn.TabIndex = 35;
        this.pb_LongOn.TabStop = false;
        this.pb_LongOn.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_SillyPoint
        // 
        this.pb_SillyPoint.Image = this.img_position_empty;
        this.pb_SillyPoint.Location = new System.Drawing.Point(301, 294);
        this.pb_SillyPoint.Name = "pb_SillyPoint";
        this.pb_SillyPoint.Size = new System.Drawing.Size(15, 15);
        this.pb_SillyPoint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_SillyPoint.TabIndex = 36;
        this.pb_SillyPoint.TabStop = false;
        this.pb_SillyPoint.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_DeepExtraCover
        // 
        this.pb_DeepExtraCover.Image = this.img_position_empty;
        this.pb_DeepExtraCover.Location = new System.Drawing.Point(40, 510);
        this.pb_DeepExtraCover.Name = "pb_DeepExtraCover";
        this.pb_DeepExtraCover.Size = new System.Drawing.Size(15, 15);
        this.pb_DeepExtraCover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_DeepExtraCover.TabIndex = 37;
        this.pb_DeepExtraCover.TabStop = false;
        this.pb_DeepExtraCover.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_ShortLeg
        // 
        this.pb_ShortLeg.Image = this.img_position_empty;
        this.pb_ShortLeg.Location = new System.Drawing.Point(406, 297);
        this.pb_ShortLeg.Name = "pb_ShortLeg";
        this.pb_ShortLeg.Size = new System.Drawing.Size(15, 15);
        this.pb_ShortLeg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_ShortLeg.TabIndex = 38;
        this.pb_ShortLeg.TabStop = false;
        this.pb_ShortLeg.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_DeepSquareLeg
        // 
        this.pb_DeepSquareLeg.Image = this.img_position_empty;
        this.pb_DeepSquareLeg.Location = new System.Drawing.Point(682, 267);
        this.pb_DeepSquareLeg.Name = "pb_DeepSquareLeg";
        this.pb_DeepSquareLeg.Size = new System.Drawing.Size(15, 15);
        this.pb_DeepSquareLeg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_DeepSquareLeg.TabIndex = 39;
        this.pb_DeepSquareLeg.TabStop = false;
        this.pb_DeepSquareLeg.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_ShortBackwardSquareLeg
        // 
        this.pb_ShortBackwardSquareLeg.Image = this.img_position_empty;
        this.pb_ShortBackwardSquareLeg.Location = new System.Drawing.Point(517, 257);
        this.pb_ShortBackwardSquareLeg.Name = "pb_ShortBackwardSquareLeg";
        this.pb_ShortBackwardSquareLeg.Size = new System.Drawing.Size(15, 15);
        this.pb_ShortBackwardSquareLeg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_ShortBackwardSquareLeg.TabIndex = 40;
        this.pb_ShortBackwardSquareLeg.TabStop = false;
        this.pb_ShortBackwardSquareLeg.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // pb_Sweeper
        // 
        this.pb_Sweeper.Image = this.img_position_empty;
        this.pb_Sweeper.Location = new System.Drawing.Point(34, 291);
        this.pb_Sweeper.Name = "pb_Sweeper";
        this.pb_Sweeper.Size = new System.Drawing.Size(15, 15);
        this.pb_Sweeper.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pb_Sweeper.TabIndex = 41;
        this.pb_Sweeper.TabStop = false;
        this.pb_Sweeper.Click += new System.EventHandler(this.pb_Position_Click);
        // 
        // Formations
        // 
        this.Controls.Add(this._tabControl);
        this.Name = "Formations";
        this.Size = new System.Drawing.Size(1087, 838);
        this.tp_Formations.ResumeLayout(false);
        this.tp_Formations.PerformLayout();
        this._tableLayoutPanel.ResumeLayout(false);
        this._tableLayoutPanel.PerformLayout();
        this._tabControl.ResumeLayout(false);
        this.tp_Formation_Map.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_WicketKeeper)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_LongStop)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepMidOff)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_MidOn)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_SillyMidOff)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ShortFineLeg)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_FlySlip)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_CowCorner)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_FineLeg)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Slip3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Slip4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Slip2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Slip1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Gully)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Bowler)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Cover)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Point)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepCover)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepMidWicket)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_BackwardPoint)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_MidWicket)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepMidOn)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_MidOff)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_StraightHit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_CoverPoint)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_SquareLeg)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ShortMidOff)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ThirdMan)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_LegSlip)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepBackwardPoint)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_LongOff)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_SillyMidOn)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_LongLeg)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ExtraCover)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_LongOn)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_SillyPoint)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepExtraCover)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ShortLeg)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_DeepSquareLeg)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_ShortBackwardSquareLeg)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pb_Sweeper)).EndInit();
        this.ResumeLayout(false);
    }
    /// <summary>
    /// Handles clicks on all 41 markers. Each click builds a new one-item menu captioned with the
    /// position, then flips that marker between the two shared images.
    /// </summary>
    private void pb_Position_Click(object sender, EventArgs e)
    {
    	// The cast relies on this handler being wired only to PictureBox markers.
    	PictureBox pb = (PictureBox)sender;
		ContextMenuStrip cms = new ContextMenuStrip();
		// Drops the three-character "pb_" prefix from the control name for the menu caption. For
		// example, "pb_Slip1" becomes "Slip1". Renaming a marker without that prefix would change
		// or break the caption.
		cms.Items.Add(pb.Name.Substring(3,pb.Name.Length-3));
		// pb.Location is relative to panel1, so the menu must be shown against panel1 to appear at
		// the marker.
		cms.Show(panel1,pb.Location);
		// The toggle compares image references, not pixels. It only works because every marker is
		// given one of the two shared Bitmap instances held in the fields.
		if(pb.Image == img_position_empty)
		{
			pb.Image = img_position_full;
		}
		else
		{
			pb.Image = img_position_empty;
		}
		// A position toggle counts as an unsaved change, just like editing a field.
		GenericItem_Changed(null,null);
    }

	#region Shared Code

	/// <summary>
	/// Saves the current record.
	/// </summary>
	public void Save()
	{
		

		// Child rows are collected before the parent is written. Each row is an array ordered ID,
		// FormationID, PlayerID, PositionID. A null ID marks a row not yet in the database.
		object[] obj_child = ((GeneratedTab)uc_Formation_Items).Save();
		// An empty key means this formation has never been stored, so it is inserted rather than
		// updated.
		if (keyVal.Equals(Guid.Empty)) //Add new Record
		{
			// The insert returns the generated "ID" column. Team and bowler type are written as
			// the Guid strings held in SelectedValue. The two fixed lists supply their code
			// through the selected DisplayValueObject, for example "RH,OW".
			object keyVal_new = GlobalObjectsSQL.ExecuteSingleRowInsert("Formation",
			new string[] {"TeamID","Name","Description","BatsmanType","BowlerArm","BowlerTypeID"},
			new object[] {cb_TeamID.SelectedValue,tb_Name.Text,tb_Description.Text,((DisplayValueObject)cb_BatsmanType.SelectedItem).Value,((DisplayValueObject)cb_BowlerArm.SelectedItem).Value,cb_BowlerTypeID.SelectedValue},
			"ID");
			// Keeping the generated key means a later Save on this same control updates the record
			// instead of inserting a duplicate.
			keyVal = new Guid(keyVal_new.ToString());
			// A new formation cannot own stored child rows yet, so every child is inserted under
			// the new key.
			foreach(object o in obj_child)
			{
				// d[1] is ignored; every child gets the newly generated keyVal as its FormationID.
				object[] d = (object[])o;
				GlobalObjectsSQL.ExecuteSingleRowInsert("FormationElement",
				new string[] {"FormationID","PlayerID",
							  "PositionID"},
				new object[] {keyVal,d[2].ToString(),d[3].ToString()}, null);
			}
		}
		else //Update Current Record
		{
			// Rewrites all six columns of the row whose ID equals keyVal.
			GlobalObjectsSQL.ExecuteSingleRowUpdate("Formation",
			new string[] {"TeamID","Name","Description","BatsmanType","BowlerArm","BowlerTypeID"},
			new object[] {cb_TeamID.SelectedValue,tb_Name.Text,tb_Description.Text,((DisplayValueObject)cb_BatsmanType.SelectedItem).Value,((DisplayValueObject)cb_BowlerArm.SelectedItem).Value,cb_BowlerTypeID.SelectedValue},
			"ID", keyVal.ToString());

			foreach(object o in obj_child)
			{
				object[] d = (object[])o;
				// A null ID means insert. Any other ID updates that child row, and its FormationID
				// is rewritten to keyVal as well.
				if(d[0] == null)
				{
					GlobalObjectsSQL.ExecuteSingleRowInsert("FormationElement",
					new string[] {"FormationID","PlayerID",
								  "PositionID"},
					new object[] {keyVal,d[2].ToString(),d[3].ToString()}, null);     
				}
				else
				{
					GlobalObjectsSQL.ExecuteSingleRowUpdate("FormationElement",
					new string[] {"FormationID","PlayerID",
								  "PositionID"},
					new object[] {keyVal,d[2].ToString(),d[3].ToString()},"ID",d[0].ToString());     
				}

			}
		}

    // The child list is reloaded so inserted rows carry their database IDs. Without this, the next
    // Save would insert them again.
    uc_Formation_Items = new Formation_Items(GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{"ID","FormationID","PlayerID","PositionID"},"FormationElement","FormationID = '" + keyVal.ToString()  + "'"));
    uc_Formation_Items.Dock = DockStyle.Fill;
	// Replaces the old child control so the page holds only the reloaded list.
	tp_Formation_Items.Controls.Clear();
	tp_Formation_Items.Controls.Add(uc_Formation_Items);

		// This runs after the reload because rebuilding the child control must not leave the form
		// marked dirty.
		changesMade = false;
	}

	/// <summary>
	/// Tests to see if changes have been made on any of the formation objects.
	/// i.e Wheather it should return changesMade "return value"
	/// </summary>
	/// <returns>
	/// True if changes have been made.
	/// False if no changes have been made.
	/// </returns>
	public bool ChangesPending()
	{
		// Only this form's own flag counts while there is no child control.
		if(uc_Formation_Items == null) return changesMade;

		// Short-circuits: the child list is asked only when this form's own flag is false.
		return changesMade || ((GeneratedTab)uc_Formation_Items).ChangesPending();
	}


	/// <summary>
	/// Write-only. The value must match the string that Guid.ToString() produced in
	/// AddDefaultValues_TeamID for the team to be selected.
	/// </summary>
	public string ParentKey
	{
		set
		{
			// A null parent key leaves the current team selection unchanged.
			if(value == null) return;
			// Changing the selection raises SelectedIndexChanged, which marks the form as changed.
			cb_TeamID.SelectedValue = value;
		}
	}

	/// <summary>
	/// Refers to whether any changes have been made / need to be saved.
	/// </summary>
	private bool changesMade = false;

	/// <summary>
	/// The Key Value of the record for this form.
	/// </summary>
	private Guid keyVal;

	/// <summary>
	/// Form event handlers
	/// </summary>
	private void GenericItem_Changed(object sender, EventArgs e)
	{
		// Only ever sets the flag. It is cleared only at the end of the key constructor and of
		// Save.
		if(!changesMade) changesMade = true;
	}
	#endregion

	#region Control Declarations

	private Label lbl_TeamID;
	private ComboBox cb_TeamID;
	private Label lbl_Name;
	private TextBox tb_Name;
	private Label lbl_Description;
	private TextBox tb_Description;
	private Label lbl_BatsmanType;
	private ComboBox cb_BatsmanType;
	private Label lbl_BowlerArm;
	private ComboBox cb_BowlerArm;
	private Label lbl_BowlerTypeID;
	private ComboBox cb_BowlerTypeID;
	private TabPage tp_Formations;
	private TabPage tp_Formation_Map;
	private TabPage tp_Formation_Items;

	/// <summary>
	/// Declared as UserControl, but Save and ChangesPending cast it to GeneratedTab, so anything
	/// assigned here must implement that interface.
	/// </summary>
	private UserControl uc_Formation_Items;
	#endregion

    private TableLayoutPanel _tableLayoutPanel;
    /// <summary>
    /// Marker locations are relative to this panel, and the marker menu is shown against it.
    /// </summary>
    private Panel panel1;
    private PictureBox pb_WicketKeeper;
    /// <summary>
    /// Background field image, docked to fill panel1 and zoomed.
    /// </summary>
    private PictureBox pictureBox1;
    private PictureBox pb_MidOn;
    private PictureBox pb_DeepMidOff;
    private PictureBox pb_LongStop;
    private PictureBox pb_Slip4;
    private PictureBox pb_Slip3;
    private PictureBox pb_FineLeg;
    private PictureBox pb_CowCorner;
    private PictureBox pb_FlySlip;
    private PictureBox pb_ShortFineLeg;
    private PictureBox pb_SillyMidOff;
    private PictureBox pb_CoverPoint;
    private PictureBox pb_StraightHit;
    private PictureBox pb_MidOff;
    private PictureBox pb_DeepMidOn;
    private PictureBox pb_MidWicket;
    private PictureBox pb_BackwardPoint;
    private PictureBox pb_DeepMidWicket;
    private PictureBox pb_DeepCover;
    private PictureBox pb_Point;
    private PictureBox pb_Cover;
    private PictureBox pb_Bowler;
    private PictureBox pb_Gully;
    private PictureBox pb_Slip1;
    private PictureBox pb_Slip2;
    private PictureBox pb_SillyPoint;
    private PictureBox pb_LongOn;
    private PictureBox pb_ExtraCover;
    private PictureBox pb_LongLeg;
    private PictureBox pb_SillyMidOn;
    private PictureBox pb_LongOff;
    private PictureBox pb_DeepBackwardPoint;
    private PictureBox pb_LegSlip;
    private PictureBox pb_ThirdMan;
    private PictureBox pb_ShortMidOff;
    private PictureBox pb_SquareLeg;
    private PictureBox pb_DeepExtraCover;
    private PictureBox pb_Sweeper;
    private PictureBox pb_ShortBackwardSquareLeg;
    private PictureBox pb_DeepSquareLeg;
    private PictureBox pb_ShortLeg;

    /// <summary>
    /// Fills the whole control and hosts the three tab pages.
    /// </summary>
    private TabControl _tabControl;
}
}
