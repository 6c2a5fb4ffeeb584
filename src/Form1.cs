/*
 * A Windows Forms demo that puts two scheme editors side by side and drives them from one panel of
 * shared settings. The first editor keeps objects in named layers reached through getLayer and
 * addObject. The second keeps layers and objects as rows in a DataSet table that is also bound to
 * a grid. Zoom, select mode, grid and read-only controls write each value to both editors, so the
 * two stay in step. Both editors' events go to one time-stamped log. Buttons add random objects,
 * delete the selected ones, render to an image or a file, and find the grid's current row on the
 * scheme.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using Nicekit.Scheme;


namespace SchemeDemoApplication
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.CheckBox checkBoxGridAlign;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.GroupBox groupBoxGrid;
		private System.Windows.Forms.CheckBox checkBoxGridVisible;
		private System.Windows.Forms.NumericUpDown numericUpDownGridY;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown numericUpDownGridX;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.StatusStrip statusStrip1;
		/// <summary>
		/// Exposes dataSet, dataViewLayer and dataViewObject, which the DB handlers below read and
		/// edit directly as rows.
		/// </summary>
		private Nicekit.Scheme.SchemeControlDB schemeControlDB1;
		private System.Windows.Forms.Button buttonDeleteSelected;
		private System.Windows.Forms.GroupBox groupBoxEventsLog;
		private System.Windows.Forms.ListBox listBoxEventLog;
		private System.Windows.Forms.LinkLabel linkLabelEventLogClear;
		/// <summary>
		/// Holds its objects in layers. This form only ever uses the layer named "CELL".
		/// </summary>
		private Nicekit.Scheme.SchemeControlArray schemeControlArray1;
		private System.Windows.Forms.Button buttonAddDB;
		private System.Windows.Forms.DataGridView dataGridViewObject;
		private System.Windows.Forms.GroupBox groupBoxDB;
		private System.Windows.Forms.CheckBox checkBoxAutoRefreshDB;
		private System.Windows.Forms.Button buttonRefersh;
		private System.Windows.Forms.Button buttonDeleteSelectedDB;
		private System.Windows.Forms.GroupBox groupBoxArray;
		private System.Windows.Forms.GroupBox groupBoxCommon;
		private System.Windows.Forms.Button buttonFindDB;
		private System.Windows.Forms.Button buttonSaveToGraphics;
		private System.Windows.Forms.Button buttonSaveToGraphicsDB;
		private System.Windows.Forms.Button buttonSaveToFileDB;
		private System.Windows.Forms.Button buttonSaveToFile;
		/// <summary>
		/// DEMO_COLUMN is added to T_OBJECT in the constructor. buttonAddDB_Click fills it, and the
		/// DB painting handler reads it back as a string.
		/// </summary>
		private System.Data.DataColumn dataColumnDemo;
		/// <summary>
		/// Eleven images keyed 0 to 10. The painting handlers use index 10 for selected objects and
		/// 0 to 9, taken from the first digit of an id, for the rest.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.RadioButton radioButtonExternalPaintingDB_2;
		private System.Windows.Forms.RadioButton radioButtonExternalPaintingDB_1;
		private System.Windows.Forms.RadioButton radioButtonInternalPaintingDB;
		private System.Windows.Forms.RadioButton radioButtonExternalPainting;
		private System.Windows.Forms.RadioButton radioButtonInternalPainting;

		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;


		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Has to run after InitializeComponent has created the column, and before any row is
			// added. buttonAddDB_Click assigns obj["DEMO_COLUMN"], which needs the column to
			// exist.
			schemeControlDB1.dataSet.Tables["T_OBJECT"].Columns.Add(this.dataColumnDemo);

			// The grid shows the same table the scheme draws from. buttonFindDB_Click relies on
			// this when it takes the grid's current row as a scheme object.
			dataGridViewObject.DataSource = schemeControlDB1.dataSet.Tables["T_OBJECT"];

			// Sets the initial captions so the object counts are shown before anything is added.
			groupBoxArrayCaption();
			groupBoxDBCaption();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are disposed only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.label1 = new System.Windows.Forms.Label();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBoxGridAlign = new System.Windows.Forms.CheckBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.groupBoxGrid = new System.Windows.Forms.GroupBox();
			this.numericUpDownGridY = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.numericUpDownGridX = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxGridVisible = new System.Windows.Forms.CheckBox();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.buttonDeleteSelected = new System.Windows.Forms.Button();
			this.groupBoxEventsLog = new System.Windows.Forms.GroupBox();
			this.linkLabelEventLogClear = new System.Windows.Forms.LinkLabel();
			this.listBoxEventLog = new System.Windows.Forms.ListBox();
			this.buttonAddDB = new System.Windows.Forms.Button();
			this.dataGridViewObject = new System.Windows.Forms.DataGridView();
			this.groupBoxDB = new System.Windows.Forms.GroupBox();
			this.radioButtonExternalPaintingDB_2 = new System.Windows.Forms.RadioButton();
			this.radioButtonExternalPaintingDB_1 = new System.Windows.Forms.RadioButton();
			this.radioButtonInternalPaintingDB = new System.Windows.Forms.RadioButton();
			this.buttonSaveToFileDB = new System.Windows.Forms.Button();
			this.buttonSaveToGraphicsDB = new System.Windows.Forms.Button();
			this.buttonFindDB = new System.Windows.Forms.Button();
			this.buttonDeleteSelectedDB = new System.Windows.Forms.Button();
			this.schemeControlDB1 = new Nicekit.Scheme.SchemeControlDB();
			this.checkBoxAutoRefreshDB = new System.Windows.Forms.CheckBox();
			this.buttonRefersh = new System.Windows.Forms.Button();
			this.groupBoxArray = new System.Windows.Forms.GroupBox();
			this.radioButtonExternalPainting = new System.Windows.Forms.RadioButton();
			this.radioButtonInternalPainting = new System.Windows.Forms.RadioButton();
			this.buttonSaveToFile = new System.Windows.Forms.Button();
			this.buttonSaveToGraphics = new System.Windows.Forms.Button();
			this.schemeControlArray1 = new Nicekit.Scheme.SchemeControlArray();
			this.groupBoxCommon = new System.Windows.Forms.GroupBox();
			this.dataColumnDemo = new System.Data.DataColumn();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.groupBoxGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGridY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGridX)).BeginInit();
			this.statusStrip1.SuspendLayout();
			this.groupBoxEventsLog.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewObject)).BeginInit();
			this.groupBoxDB.SuspendLayout();
			this.groupBoxArray.SuspendLayout();
			this.groupBoxCommon.SuspendLayout();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(6, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 17);
			this.label1.TabIndex = 1;
			this.label1.Text = "Zoom:";
			//
			// buttonAdd
			//
			this.buttonAdd.Location = new System.Drawing.Point(6, 274);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(100, 23);
			this.buttonAdd.TabIndex = 9;
			this.buttonAdd.Text = "Add object";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.radioButton3);
			this.groupBox1.Location = new System.Drawing.Point(9, 46);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(175, 96);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Selecting mode";
			//
			// radioButton2
			//
			this.radioButton2.AutoSize = true;
			this.radioButton2.Checked = true;
			this.radioButton2.Location = new System.Drawing.Point(9, 44);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(97, 17);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "Single selected";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			//
			// radioButton1
			//
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point(9, 23);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(51, 17);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.Text = "None";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			//
			// radioButton3
			//
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new System.Drawing.Point(9, 67);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(152, 17);
			this.radioButton3.TabIndex = 2;
			this.radioButton3.Text = "Multi selected (Mouse+Ctrl)";
			this.radioButton3.UseVisualStyleBackColor = true;
			this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			//
			// checkBox2
			//
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(18, 148);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(73, 17);
			this.checkBox2.TabIndex = 14;
			this.checkBox2.Text = "ReadOnly";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			//
			// checkBoxGridAlign
			//
			this.checkBoxGridAlign.AutoSize = true;
			this.checkBoxGridAlign.Location = new System.Drawing.Point(6, 88);
			this.checkBoxGridAlign.Name = "checkBoxGridAlign";
			this.checkBoxGridAlign.Size = new System.Drawing.Size(81, 17);
			this.checkBoxGridAlign.TabIndex = 12;
			this.checkBoxGridAlign.Text = "Align to grid";
			this.checkBoxGridAlign.UseVisualStyleBackColor = true;
			this.checkBoxGridAlign.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged_1);
			//
			// numericUpDown1
			//
			this.numericUpDown1.DecimalPlaces = 1;
			this.numericUpDown1.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			this.numericUpDown1.Location = new System.Drawing.Point(52, 20);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(50, 20);
			this.numericUpDown1.TabIndex = 15;
			this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			//
			// groupBoxGrid
			//
			this.groupBoxGrid.Controls.Add(this.numericUpDownGridY);
			this.groupBoxGrid.Controls.Add(this.label4);
			this.groupBoxGrid.Controls.Add(this.numericUpDownGridX);
			this.groupBoxGrid.Controls.Add(this.label3);
			this.groupBoxGrid.Controls.Add(this.checkBoxGridVisible);
			this.groupBoxGrid.Controls.Add(this.checkBoxGridAlign);
			this.groupBoxGrid.Location = new System.Drawing.Point(190, 46);
			this.groupBoxGrid.Name = "groupBoxGrid";
			this.groupBoxGrid.Size = new System.Drawing.Size(110, 113);
			this.groupBoxGrid.TabIndex = 17;
			this.groupBoxGrid.TabStop = false;
			this.groupBoxGrid.Text = "Grid";
			//
			// numericUpDownGridY
			//
			this.numericUpDownGridY.Location = new System.Drawing.Point(52, 39);
			this.numericUpDownGridY.Name = "numericUpDownGridY";
			this.numericUpDownGridY.Size = new System.Drawing.Size(50, 20);
			this.numericUpDownGridY.TabIndex = 17;
			this.numericUpDownGridY.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericUpDownGridY.ValueChanged += new System.EventHandler(this.numericUpDownGridX_ValueChanged);
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 42);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 13);
			this.label4.TabIndex = 16;
			this.label4.Text = "Size.Y:";
			//
			// numericUpDownGridX
			//
			this.numericUpDownGridX.Location = new System.Drawing.Point(52, 13);
			this.numericUpDownGridX.Name = "numericUpDownGridX";
			this.numericUpDownGridX.Size = new System.Drawing.Size(50, 20);
			this.numericUpDownGridX.TabIndex = 15;
			this.numericUpDownGridX.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericUpDownGridX.ValueChanged += new System.EventHandler(this.numericUpDownGridX_ValueChanged);
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 13);
			this.label3.TabIndex = 14;
			this.label3.Text = "Size.X:";
			//
			// checkBoxGridVisible
			//
			this.checkBoxGridVisible.AutoSize = true;
			this.checkBoxGridVisible.Checked = true;
			this.checkBoxGridVisible.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxGridVisible.Location = new System.Drawing.Point(6, 65);
			this.checkBoxGridVisible.Name = "checkBoxGridVisible";
			this.checkBoxGridVisible.Size = new System.Drawing.Size(56, 17);
			this.checkBoxGridVisible.TabIndex = 13;
			this.checkBoxGridVisible.Text = "Visible";
			this.checkBoxGridVisible.UseVisualStyleBackColor = true;
			this.checkBoxGridVisible.CheckedChanged += new System.EventHandler(this.checkBoxGridVisible_CheckedChanged);
			//
			// statusStrip1
			//
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 552);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(741, 22);
			this.statusStrip1.TabIndex = 19;
			this.statusStrip1.Text = "statusStrip1";
			//
			// toolStripStatusLabel1
			//
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(42, 17);
			this.toolStripStatusLabel1.Text = "X:0 Y:0";
			//
			// buttonDeleteSelected
			//
			this.buttonDeleteSelected.Location = new System.Drawing.Point(6, 303);
			this.buttonDeleteSelected.Name = "buttonDeleteSelected";
			this.buttonDeleteSelected.Size = new System.Drawing.Size(100, 23);
			this.buttonDeleteSelected.TabIndex = 22;
			this.buttonDeleteSelected.Text = "Delete selected";
			this.buttonDeleteSelected.UseVisualStyleBackColor = true;
			this.buttonDeleteSelected.Click += new System.EventHandler(this.buttonDeleteSelected_Click);
			//
			// groupBoxEventsLog
			//
			this.groupBoxEventsLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxEventsLog.Controls.Add(this.linkLabelEventLogClear);
			this.groupBoxEventsLog.Controls.Add(this.listBoxEventLog);
			this.groupBoxEventsLog.Location = new System.Drawing.Point(319, 371);
			this.groupBoxEventsLog.Name = "groupBoxEventsLog";
			this.groupBoxEventsLog.Size = new System.Drawing.Size(419, 176);
			this.groupBoxEventsLog.TabIndex = 24;
			this.groupBoxEventsLog.TabStop = false;
			this.groupBoxEventsLog.Text = "Common events log";
			//
			// linkLabelEventLogClear
			//
			this.linkLabelEventLogClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelEventLogClear.AutoSize = true;
			this.linkLabelEventLogClear.Location = new System.Drawing.Point(382, 16);
			this.linkLabelEventLogClear.Name = "linkLabelEventLogClear";
			this.linkLabelEventLogClear.Size = new System.Drawing.Size(31, 13);
			this.linkLabelEventLogClear.TabIndex = 1;
			this.linkLabelEventLogClear.TabStop = true;
			this.linkLabelEventLogClear.Text = "Clear";
			this.linkLabelEventLogClear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEventLogClear_LinkClicked);
			//
			// listBoxEventLog
			//
			this.listBoxEventLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxEventLog.FormattingEnabled = true;
			this.listBoxEventLog.HorizontalScrollbar = true;
			this.listBoxEventLog.Location = new System.Drawing.Point(6, 16);
			this.listBoxEventLog.Name = "listBoxEventLog";
			this.listBoxEventLog.Size = new System.Drawing.Size(369, 134);
			this.listBoxEventLog.TabIndex = 0;
			//
			// buttonAddDB
			//
			this.buttonAddDB.Location = new System.Drawing.Point(8, 274);
			this.buttonAddDB.Name = "buttonAddDB";
			this.buttonAddDB.Size = new System.Drawing.Size(100, 23);
			this.buttonAddDB.TabIndex = 26;
			this.buttonAddDB.Text = "Add object";
			this.buttonAddDB.UseVisualStyleBackColor = true;
			this.buttonAddDB.Click += new System.EventHandler(this.buttonAddDB_Click);
			//
			// dataGridViewObject
			//
			this.dataGridViewObject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewObject.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewObject.Location = new System.Drawing.Point(263, 19);
			this.dataGridViewObject.Name = "dataGridViewObject";
			this.dataGridViewObject.Size = new System.Drawing.Size(196, 249);
			this.dataGridViewObject.TabIndex = 29;
			//
			// groupBoxDB
			//
			this.groupBoxDB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxDB.Controls.Add(this.radioButtonExternalPaintingDB_2);
			this.groupBoxDB.Controls.Add(this.radioButtonExternalPaintingDB_1);
			this.groupBoxDB.Controls.Add(this.radioButtonInternalPaintingDB);
			this.groupBoxDB.Controls.Add(this.buttonSaveToFileDB);
			this.groupBoxDB.Controls.Add(this.buttonSaveToGraphicsDB);
			this.groupBoxDB.Controls.Add(this.buttonFindDB);
			this.groupBoxDB.Controls.Add(this.dataGridViewObject);
			this.groupBoxDB.Controls.Add(this.buttonDeleteSelectedDB);
			this.groupBoxDB.Controls.Add(this.schemeControlDB1);
			this.groupBoxDB.Controls.Add(this.checkBoxAutoRefreshDB);
			this.groupBoxDB.Controls.Add(this.buttonAddDB);
			this.groupBoxDB.Location = new System.Drawing.Point(272, 3);
			this.groupBoxDB.Name = "groupBoxDB";
			this.groupBoxDB.Size = new System.Drawing.Size(466, 364);
			this.groupBoxDB.TabIndex = 30;
			this.groupBoxDB.TabStop = false;
			this.groupBoxDB.Text = "SchemeControlDB";
			//
			// radioButtonExternalPaintingDB_2
			//
			this.radioButtonExternalPaintingDB_2.AutoSize = true;
			this.radioButtonExternalPaintingDB_2.Location = new System.Drawing.Point(263, 335);
			this.radioButtonExternalPaintingDB_2.Name = "radioButtonExternalPaintingDB_2";
			this.radioButtonExternalPaintingDB_2.Size = new System.Drawing.Size(108, 17);
			this.radioButtonExternalPaintingDB_2.TabIndex = 40;
			this.radioButtonExternalPaintingDB_2.Text = "Painting event (2)";
			this.radioButtonExternalPaintingDB_2.UseVisualStyleBackColor = true;
			this.radioButtonExternalPaintingDB_2.Click += new System.EventHandler(this.buttonRefersh_Click);
			//
			// radioButtonExternalPaintingDB_1
			//
			this.radioButtonExternalPaintingDB_1.AutoSize = true;
			this.radioButtonExternalPaintingDB_1.Location = new System.Drawing.Point(157, 335);
			this.radioButtonExternalPaintingDB_1.Name = "radioButtonExternalPaintingDB_1";
			this.radioButtonExternalPaintingDB_1.Size = new System.Drawing.Size(108, 17);
			this.radioButtonExternalPaintingDB_1.TabIndex = 39;
			this.radioButtonExternalPaintingDB_1.Text = "Painting event (1)";
			this.radioButtonExternalPaintingDB_1.UseVisualStyleBackColor = true;
			this.radioButtonExternalPaintingDB_1.Click += new System.EventHandler(this.buttonRefersh_Click);
			//
			// radioButtonInternalPaintingDB
			//
			this.radioButtonInternalPaintingDB.AutoSize = true;
			this.radioButtonInternalPaintingDB.Checked = true;
			this.radioButtonInternalPaintingDB.Location = new System.Drawing.Point(8, 335);
			this.radioButtonInternalPaintingDB.Name = "radioButtonInternalPaintingDB";
			this.radioButtonInternalPaintingDB.Size = new System.Drawing.Size(135, 17);
			this.radioButtonInternalPaintingDB.TabIndex = 38;
			this.radioButtonInternalPaintingDB.TabStop = true;
			this.radioButtonInternalPaintingDB.Text = "Painting event disabled";
			this.radioButtonInternalPaintingDB.UseVisualStyleBackColor = true;
			this.radioButtonInternalPaintingDB.Click += new System.EventHandler(this.buttonRefersh_Click);
			//
			// buttonSaveToFileDB
			//
			this.buttonSaveToFileDB.Location = new System.Drawing.Point(157, 303);
			this.buttonSaveToFileDB.Name = "buttonSaveToFileDB";
			this.buttonSaveToFileDB.Size = new System.Drawing.Size(100, 23);
			this.buttonSaveToFileDB.TabIndex = 37;
			this.buttonSaveToFileDB.Text = "Save to file";
			this.buttonSaveToFileDB.UseVisualStyleBackColor = true;
			this.buttonSaveToFileDB.Click += new System.EventHandler(this.buttonSaveToFile_Click);
			//
			// buttonSaveToGraphicsDB
			//
			this.buttonSaveToGraphicsDB.Location = new System.Drawing.Point(157, 275);
			this.buttonSaveToGraphicsDB.Name = "buttonSaveToGraphicsDB";
			this.buttonSaveToGraphicsDB.Size = new System.Drawing.Size(100, 23);
			this.buttonSaveToGraphicsDB.TabIndex = 36;
			this.buttonSaveToGraphicsDB.Text = "Save to image";
			this.buttonSaveToGraphicsDB.UseVisualStyleBackColor = true;
			this.buttonSaveToGraphicsDB.Click += new System.EventHandler(this.buttonSaveToGraphics_Click);
			//
			// buttonFindDB
			//
			this.buttonFindDB.Location = new System.Drawing.Point(263, 274);
			this.buttonFindDB.Name = "buttonFindDB";
			this.buttonFindDB.Size = new System.Drawing.Size(100, 52);
			this.buttonFindDB.TabIndex = 35;
			this.buttonFindDB.Text = "Find on scheme\r\nand select";
			this.buttonFindDB.UseVisualStyleBackColor = true;
			this.buttonFindDB.Click += new System.EventHandler(this.buttonFindDB_Click);
			//
			// buttonDeleteSelectedDB
			//
			this.buttonDeleteSelectedDB.Location = new System.Drawing.Point(8, 303);
			this.buttonDeleteSelectedDB.Name = "buttonDeleteSelectedDB";
			this.buttonDeleteSelectedDB.Size = new System.Drawing.Size(100, 23);
			this.buttonDeleteSelectedDB.TabIndex = 33;
			this.buttonDeleteSelectedDB.Text = "Delete selected";
			this.buttonDeleteSelectedDB.UseVisualStyleBackColor = true;
			this.buttonDeleteSelectedDB.Click += new System.EventHandler(this.buttonDeleteSelectedDB_Click);
			//
			// schemeControlDB1
			//
			this.schemeControlDB1.AlignToGridSelectedRectangle = false;
			this.schemeControlDB1.AutoRefresh = true;
			this.schemeControlDB1.Background = new Nicekit.Scheme.SchemeBackground(new System.Drawing.Size(600, 400), System.Drawing.Color.White);
			this.schemeControlDB1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.schemeControlDB1.Grid = new Nicekit.Scheme.SchemeGrid(false, new System.Drawing.Size(5, 5), true);
			this.schemeControlDB1.Image = null;
			this.schemeControlDB1.Location = new System.Drawing.Point(7, 19);
			this.schemeControlDB1.Name = "schemeControlDB1";
			this.schemeControlDB1.ReadOnly = false;
			this.schemeControlDB1.SelectedObject = null;
			this.schemeControlDB1.SelectedObjects = ((System.Collections.ArrayList)(resources.GetObject("schemeControlDB1.SelectedObjects")));
			this.schemeControlDB1.SelectedRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.schemeControlDB1.Size = new System.Drawing.Size(250, 250);
			this.schemeControlDB1.TabIndex = 20;
			this.schemeControlDB1.TabStop = true;
			this.schemeControlDB1.ObjectPainting += new Nicekit.Scheme.SchemeControlDB.ObjectPaintingEventHandler(this.schemeControlDB1_ObjectPainting);
			this.schemeControlDB1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.schemeControlDB1_MouseMove);
			this.schemeControlDB1.ObjectMoved += new Nicekit.Scheme.SchemeControl.ObjectMovedEventHandler(this.schemeControlDB1_ObjectMoved);
			this.schemeControlDB1.Painting += new Nicekit.Scheme.SchemeControl.PaintingEventHandler(this.schemeControlDB1_Painting);
			this.schemeControlDB1.ObjectMoving += new Nicekit.Scheme.SchemeControl.ObjectMovingEventHandler(this.schemeControlDB1_ObjectMoving);
			this.schemeControlDB1.ObjectSelected += new Nicekit.Scheme.SchemeControl.ObjectSelectedEventHandler(this.schemeControlDB1_ObjectSelected);
			//
			// checkBoxAutoRefreshDB
			//
			this.checkBoxAutoRefreshDB.AutoSize = true;
			this.checkBoxAutoRefreshDB.Checked = true;
			this.checkBoxAutoRefreshDB.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAutoRefreshDB.Location = new System.Drawing.Point(376, 279);
			this.checkBoxAutoRefreshDB.Name = "checkBoxAutoRefreshDB";
			this.checkBoxAutoRefreshDB.Size = new System.Drawing.Size(83, 17);
			this.checkBoxAutoRefreshDB.TabIndex = 31;
			this.checkBoxAutoRefreshDB.Text = "Auto refresh";
			this.checkBoxAutoRefreshDB.UseVisualStyleBackColor = true;
			this.checkBoxAutoRefreshDB.CheckedChanged += new System.EventHandler(this.checkBoxAutoRefreshDB_CheckedChanged);
			//
			// buttonRefersh
			//
			this.buttonRefersh.Location = new System.Drawing.Point(156, 17);
			this.buttonRefersh.Name = "buttonRefersh";
			this.buttonRefersh.Size = new System.Drawing.Size(100, 23);
			this.buttonRefersh.TabIndex = 32;
			this.buttonRefersh.Text = "Refresh!";
			this.buttonRefersh.UseVisualStyleBackColor = true;
			this.buttonRefersh.Click += new System.EventHandler(this.buttonRefersh_Click);
			//
			// groupBoxArray
			//
			this.groupBoxArray.Controls.Add(this.radioButtonExternalPainting);
			this.groupBoxArray.Controls.Add(this.radioButtonInternalPainting);
			this.groupBoxArray.Controls.Add(this.buttonSaveToFile);
			this.groupBoxArray.Controls.Add(this.buttonSaveToGraphics);
			this.groupBoxArray.Controls.Add(this.schemeControlArray1);
			this.groupBoxArray.Controls.Add(this.buttonAdd);
			this.groupBoxArray.Controls.Add(this.buttonDeleteSelected);
			this.groupBoxArray.Location = new System.Drawing.Point(4, 3);
			this.groupBoxArray.Name = "groupBoxArray";
			this.groupBoxArray.Size = new System.Drawing.Size(262, 364);
			this.groupBoxArray.TabIndex = 34;
			this.groupBoxArray.TabStop = false;
			this.groupBoxArray.Text = "SchemeControlArray";
			//
			// radioButtonExternalPainting
			//
			this.radioButtonExternalPainting.AutoSize = true;
			this.radioButtonExternalPainting.Location = new System.Drawing.Point(156, 335);
			this.radioButtonExternalPainting.Name = "radioButtonExternalPainting";
			this.radioButtonExternalPainting.Size = new System.Drawing.Size(93, 17);
			this.radioButtonExternalPainting.TabIndex = 36;
			this.radioButtonExternalPainting.Text = "Painting event";
			this.radioButtonExternalPainting.UseVisualStyleBackColor = true;
			this.radioButtonExternalPainting.Click += new System.EventHandler(this.buttonRefersh_Click);
			//
			// radioButtonInternalPainting
			//
			this.radioButtonInternalPainting.AutoSize = true;
			this.radioButtonInternalPainting.Checked = true;
			this.radioButtonInternalPainting.Location = new System.Drawing.Point(13, 335);
			this.radioButtonInternalPainting.Name = "radioButtonInternalPainting";
			this.radioButtonInternalPainting.Size = new System.Drawing.Size(135, 17);
			this.radioButtonInternalPainting.TabIndex = 35;
			this.radioButtonInternalPainting.TabStop = true;
			this.radioButtonInternalPainting.Text = "Painting event disabled";
			this.radioButtonInternalPainting.UseVisualStyleBackColor = true;
			this.radioButtonInternalPainting.Click += new System.EventHandler(this.buttonRefersh_Click);
			//
			// buttonSaveToFile
			//
			this.buttonSaveToFile.Location = new System.Drawing.Point(156, 303);
			this.buttonSaveToFile.Name = "buttonSaveToFile";
			this.buttonSaveToFile.Size = new System.Drawing.Size(100, 23);
			this.buttonSaveToFile.TabIndex = 34;
			this.buttonSaveToFile.Text = "Save to file";
			this.buttonSaveToFile.UseVisualStyleBackColor = true;
			this.buttonSaveToFile.Click += new System.EventHandler(this.buttonSaveToFile_Click);
			//
			// buttonSaveToGraphics
			//
			this.buttonSaveToGraphics.Location = new System.Drawing.Point(156, 275);
			this.buttonSaveToGraphics.Name = "buttonSaveToGraphics";
			this.buttonSaveToGraphics.Size = new System.Drawing.Size(100, 23);
			this.buttonSaveToGraphics.TabIndex = 33;
			this.buttonSaveToGraphics.Text = "Save to image";
			this.buttonSaveToGraphics.UseVisualStyleBackColor = true;
			this.buttonSaveToGraphics.Click += new System.EventHandler(this.buttonSaveToGraphics_Click);
			//
			// schemeControlArray1
			//
			this.schemeControlArray1.AlignToGridSelectedRectangle = false;
			this.schemeControlArray1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.schemeControlArray1.Background = new Nicekit.Scheme.SchemeBackground(new System.Drawing.Size(600, 400), System.Drawing.Color.White);
			this.schemeControlArray1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.schemeControlArray1.Grid = new Nicekit.Scheme.SchemeGrid(false, new System.Drawing.Size(5, 5), true);
			this.schemeControlArray1.Image = null;
			this.schemeControlArray1.Layers = ((System.Collections.ArrayList)(resources.GetObject("schemeControlArray1.Layers")));
			this.schemeControlArray1.Location = new System.Drawing.Point(6, 19);
			this.schemeControlArray1.Name = "schemeControlArray1";
			this.schemeControlArray1.ReadOnly = false;
			this.schemeControlArray1.SelectedObject = null;
			this.schemeControlArray1.SelectedObjects = ((System.Collections.ArrayList)(resources.GetObject("schemeControlArray1.SelectedObjects")));
			this.schemeControlArray1.SelectedRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.schemeControlArray1.Size = new System.Drawing.Size(250, 250);
			this.schemeControlArray1.TabIndex = 25;
			this.schemeControlArray1.TabStop = true;
			this.schemeControlArray1.ObjectSelecting += new Nicekit.Scheme.SchemeControl.ObjectSelectingEventHandler(this.schemeControlArray1_ObjectSelecting);
			this.schemeControlArray1.ObjectPainting += new Nicekit.Scheme.SchemeControlArray.ObjectPaintingEventHandler(this.schemeControlArray1_ObjectPainting);
			this.schemeControlArray1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.schemeControlArray1_MouseMove);
			this.schemeControlArray1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.schemeControlArray1_PreviewKeyDown);
			this.schemeControlArray1.ObjectMoved += new Nicekit.Scheme.SchemeControl.ObjectMovedEventHandler(this.schemeControlArray1_ObjectMoved);
			this.schemeControlArray1.Painting += new Nicekit.Scheme.SchemeControl.PaintingEventHandler(this.schemeControlArray1_Painting);
			this.schemeControlArray1.ObjectMoving += new Nicekit.Scheme.SchemeControl.ObjectMovingEventHandler(this.schemeControlArray1_ObjectMoving);
			this.schemeControlArray1.ObjectSelected += new Nicekit.Scheme.SchemeControl.ObjectSelectedEventHandler(this.schemeControlArray1_ObjectSelected);
			//
			// groupBoxCommon
			//
			this.groupBoxCommon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.groupBoxCommon.Controls.Add(this.label1);
			this.groupBoxCommon.Controls.Add(this.checkBox2);
			this.groupBoxCommon.Controls.Add(this.numericUpDown1);
			this.groupBoxCommon.Controls.Add(this.buttonRefersh);
			this.groupBoxCommon.Controls.Add(this.groupBox1);
			this.groupBoxCommon.Controls.Add(this.groupBoxGrid);
			this.groupBoxCommon.Location = new System.Drawing.Point(4, 371);
			this.groupBoxCommon.Name = "groupBoxCommon";
			this.groupBoxCommon.Size = new System.Drawing.Size(309, 176);
			this.groupBoxCommon.TabIndex = 35;
			this.groupBoxCommon.TabStop = false;
			this.groupBoxCommon.Text = "Common properties";
			//
			// dataColumnDemo
			//
			this.dataColumnDemo.ColumnName = "DEMO_COLUMN";
			//
			// imageList1
			//
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "helpdoc.ico");
			this.imageList1.Images.SetKeyName(1, "document.ico");
			this.imageList1.Images.SetKeyName(2, "camera.ico");
			this.imageList1.Images.SetKeyName(3, "cdmusic.ico");
			this.imageList1.Images.SetKeyName(4, "cellphone.ico");
			this.imageList1.Images.SetKeyName(5, "group.ico");
			this.imageList1.Images.SetKeyName(6, "mstsc.ico");
			this.imageList1.Images.SetKeyName(7, "GenMixedMediaDoc.ico");
			this.imageList1.Images.SetKeyName(8, "keys.ico");
			this.imageList1.Images.SetKeyName(9, "INFO.ICO");
			this.imageList1.Images.SetKeyName(10, "propertiesORoptions.ico");
			//
			// Form1
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(741, 574);
			this.Controls.Add(this.groupBoxCommon);
			this.Controls.Add(this.groupBoxArray);
			this.Controls.Add(this.groupBoxDB);
			this.Controls.Add(this.groupBoxEventsLog);
			this.Controls.Add(this.statusStrip1);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Form1";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.groupBoxGrid.ResumeLayout(false);
			this.groupBoxGrid.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGridY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGridX)).EndInit();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.groupBoxEventsLog.ResumeLayout(false);
			this.groupBoxEventsLog.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewObject)).EndInit();
			this.groupBoxDB.ResumeLayout(false);
			this.groupBoxDB.PerformLayout();
			this.groupBoxArray.ResumeLayout(false);
			this.groupBoxArray.PerformLayout();
			this.groupBoxCommon.ResumeLayout(false);
			this.groupBoxCommon.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop until this form closes.
			Application.Run(new Form1());
		}

		/// <summary>
		/// Also wired to the Click of every painting-mode radio button. Switching mode redraws both
		/// editors so the new mode takes effect at once.
		/// </summary>
		private void buttonRefersh_Click(object sender, System.EventArgs e)
		{
			schemeControlArray1.Refresh();
			schemeControlDB1.Refresh();
		}


		/// <summary>
		/// All three radio buttons share this handler. CheckedChanged fires for the button being
		/// cleared as well as the one being set, so the mode is rebuilt from whichever button is
		/// checked, and the DB editor copies the array editor's mode.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButton1.Checked) schemeControlArray1.ObjectSelectMode = ObjectSelectMode.None;
			if(radioButton2.Checked) schemeControlArray1.ObjectSelectMode = ObjectSelectMode.Select;
			if(radioButton3.Checked) schemeControlArray1.ObjectSelectMode = ObjectSelectMode.MultiSelect;
			schemeControlDB1.ObjectSelectMode = schemeControlArray1.ObjectSelectMode;
		}

		/// <summary>
		/// The align flag goes to the Grid of both editors, which alignToGrid in the add handlers
		/// also reads.
		/// </summary>
		private void checkBox1_CheckedChanged_1(object sender, System.EventArgs e)
		{
		  schemeControlArray1.Grid.Align = checkBoxGridAlign.Checked;
		  schemeControlDB1.Grid.Align = checkBoxGridAlign.Checked;
		}

		private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{
			schemeControlArray1.ReadOnly = checkBox2.Checked;
			schemeControlDB1.ReadOnly = checkBox2.Checked;
		}

		private void schemeControlArray1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			MessageBox.Show(""+e.KeyCode);
		}

		/// <summary>
		/// The spinner starts at 1, moves in steps of 0.5 and shows one decimal. A value of 1.5
		/// becomes zoom 1.5 on both editors.
		/// </summary>
		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			schemeControlArray1.Zoom = (double)numericUpDown1.Value;
			schemeControlDB1.Zoom = (double)numericUpDown1.Value;
		}

		/// <summary>
		/// Wired to both the X and Y spinners. Each change rebuilds the whole Size from both
		/// values, so editing X to 10 while Y is 5 gives Size(10,5).
		/// </summary>
		private void numericUpDownGridX_ValueChanged(object sender, System.EventArgs e)
		{
			schemeControlArray1.Grid.Size = new Size((int)numericUpDownGridX.Value,(int)numericUpDownGridY.Value);
			schemeControlDB1.Grid.Size = new Size((int)numericUpDownGridX.Value,(int)numericUpDownGridY.Value);
		}

		private void checkBoxGridVisible_CheckedChanged(object sender, System.EventArgs e)
		{
			schemeControlArray1.Grid.Visible = checkBoxGridVisible.Checked;
			schemeControlDB1.Grid.Visible = checkBoxGridVisible.Checked;
		}

		/// <summary>
		/// Each entry is the time of day, a tab, then the text. Selecting the last item scrolls the
		/// list to the newest entry.
		/// </summary>
		private void toEventLog(string theValue)
		{
			listBoxEventLog.Items.Add(DateTime.Now.TimeOfDay + "\t" + theValue);
		    listBoxEventLog.SelectedIndex = listBoxEventLog.Items.Count-1;
		}

		/// <summary>
		/// Shared by both "Save to image" buttons. The sender decides which editor is rendered.
		/// </summary>
		private void buttonSaveToGraphics_Click(object sender, System.EventArgs e)
		{
			SchemeControl ctrl;
			if(sender == buttonSaveToGraphics)
				ctrl = schemeControlArray1;
			else
				ctrl = schemeControlDB1;

			using(Form2 frm2 = new Form2())
			{
				Rectangle rect = ctrl.SelectedRectangle;
				// An empty selection means the whole scheme, sized by the editor's actual width
				// and height.
				if(rect.IsEmpty) rect = new Rectangle(0,0,ctrl.getActualWidth(),ctrl.getActualHeight());
				// The source rectangle is drawn scaled into the full picture box area.
				Rectangle rectOut = new Rectangle(0,0,frm2.pictureBox1.Size.Width,frm2.pictureBox1.Size.Height);
				// Graphics.FromImage needs the picture box in Form2 to already hold an Image. The
				// graphics and the paint args are disposed before the dialog is shown.
				using(Graphics g = Graphics.FromImage(frm2.pictureBox1.Image))
				using(PaintEventArgs e2 = new PaintEventArgs(g,Rectangle.Empty))
					ctrl.Draw(e2,rectOut,rect);

				frm2.ShowDialog();
			}
		}

		/// <summary>
		/// Shared by both "Save to file" buttons. If the dialog is cancelled, nothing is written.
		/// </summary>
		private void buttonSaveToFile_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sFD = new SaveFileDialog();
			sFD.Filter = "Image Files (*.GIF)|*.GIF|Image Files (*.JPG)|*.JPG|Image Files (*.BMP)|*.BMP|All files (*.*)|*.*";  
			if(sFD.ShowDialog() != DialogResult.OK) return;

			SchemeControl ctrl;
			if(sender == buttonSaveToFile)
				ctrl = schemeControlArray1;
			else
				ctrl = schemeControlDB1;
			

			try
			{
				// The finally block puts the default cursor back even if saveGraphicsToFile
				// throws.
				Cursor.Current = Cursors.WaitCursor;
				Rectangle rect = ctrl.SelectedRectangle;
				if(rect.IsEmpty) rect = new Rectangle(0,0,ctrl.getActualWidth(),ctrl.getActualHeight());
				ctrl.saveGraphicsToFile(sFD.FileName,rect);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void linkLabelEventLogClear_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{		
			listBoxEventLog.Items.Clear();
		}








		#region SchemeControlArray...............................................

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			//TEST 
			Random rand = new Random();
			// The position is a random cell on a 30-pixel lattice: x is 0 to 210 and y is 0 to
			// 120. For example, Next(8)=3 and Next(5)=2 give (90,60,20,20), which is then snapped
			// by the grid.
			Rectangle rect = new Rectangle(rand.Next(8)*30, rand.Next(5)*30, 20, 20);
			rect = schemeControlArray1.Grid.alignToGrid(rect);
			// The id is a random number from 0 to 999999 in string form. Its first digit later
			// picks the image index in the painting handler.
			string id = rand.Next(1000000).ToString();
			schemeControlArray1.addObject("CELL", id, rect);
			// The scheme is refreshed explicitly after adding, and the caption count is updated.
			schemeControlArray1.Refresh();
			groupBoxArrayCaption();
		}

		private void buttonDeleteSelected_Click(object sender, System.EventArgs e)
		{
			// If nothing was ever added there is no "CELL" layer, and the click does nothing.
			SchemeLayer layer = schemeControlArray1.getLayer("CELL");
			if(layer == null) return;
			foreach(object obj in schemeControlArray1.SelectedObjects)
				layer.deleteSchemeObject(obj as SchemeObject);
			// Selection is cleared once the objects are gone from the layer.
			schemeControlArray1.SelectedObjects = null;
			groupBoxArrayCaption();
		}

		/// <summary>
		/// When the "disabled" option is checked the handler returns at once, leaving the control's
		/// own drawing alone. Otherwise it adds a lime ellipse at (1,1,102,52) scaled by the
		/// current zoom.
		/// </summary>
		private void schemeControlArray1_Painting(object theSender, double theZoom, PaintEventArgs e, System.ComponentModel.CancelEventArgs c)
		{
			if(radioButtonInternalPainting.Checked) return;

			//PAINT IN ARRAY
			Rectangle r = new Rectangle(1,1,102,52);
			r = SchemeControl.getZoomedRectangle(r,theZoom);
			e.Graphics.FillEllipse(Brushes.Lime,r);
		}

		private void schemeControlArray1_ObjectPainting(object theSender, SchemeLayer theLayer, SchemeObject theObject, double theZoom, PaintEventArgs e, System.ComponentModel.CancelEventArgs c)
		{
			if(radioButtonInternalPainting.Checked) return;
			
			// A selected object gets image 10. Any other object gets the image named by the first
			// character of its Id, so Id "472915" uses image 4.
			int imageIndex;
			if(theObject.Selected) 
				imageIndex = 10;
			else
				imageIndex = int.Parse(theObject.Id[0].ToString());
			e.Graphics.DrawImage(imageList1.Images[imageIndex],theObject.getZoomedRectangle(theZoom));
			//TEST
			c.Cancel = true;
		}

		private void groupBoxArrayCaption()
		{
			// Before the first add there is no "CELL" layer, so the count stays 0 instead of
			// dereferencing null.
			int count = 0;
			if(schemeControlArray1.getLayer("CELL") != null)
				count = schemeControlArray1.getLayer("CELL").Count;
			groupBoxArray.Text = schemeControlArray1.GetType() +" Objects:"+count;
		}
		private void schemeControlArray1_MouseMove(object sender, MouseEventArgs e)
		{
			// Mouse coordinates are converted with getActualInt before display, so the status bar
			// shows scheme coordinates rather than raw pixels.
			toolStripStatusLabel1.Text = string.Format("X:{0} Y:{1}",schemeControlArray1.getActualInt(e.X),schemeControlArray1.getActualInt(e.Y));
		}
		/// <summary>
		/// Only SchemeObject instances are logged. Any other object passed in writes nothing.
		/// </summary>
		private void toEventLogArray(string theText,object theObject)
		{
			SchemeObject so = theObject as SchemeObject;
			if(so != null) toEventLog(string.Format("{0} Id: {1}, Rect:{2}",theText,so.Id,so.Rect));
		}

		private void schemeControlArray1_ObjectSelected(object theSender, object theObject)
		{
			toEventLogArray("ObjectSelected.",theObject);
		}

		private void schemeControlArray1_ObjectSelecting(object theSender, object theObject, System.ComponentModel.CancelEventArgs e)
		{		
			//TEST = Deny selected for object ID='2'
			SchemeObject so = theObject as SchemeObject;
			if(so != null)
			{
				// Selection is refused only for an object whose Id is exactly "2". With random ids
				// that happens only when Next returned 2.
				e.Cancel = so.Id.Equals("2");
				if(e.Cancel) toEventLogArray("ObjectSelecting - CANCELED! Only for this object!",so);
			}
		}

		private void schemeControlArray1_ObjectMoved(object theSender, object theObject, System.Drawing.Rectangle theNewRectangle, System.ComponentModel.CancelEventArgs e)
		{		
			toEventLogArray("ObjectMoved.",theObject);
		}

		private void schemeControlArray1_ObjectMoving(object theSender, object theObject, System.ComponentModel.CancelEventArgs e)
		{		
			toEventLogArray("ObjectMoving.",theObject);
		}

		#endregion



		#region SchemeControlDB..................................................

		private void buttonAddDB_Click(object sender, System.EventArgs e)
		{
			//Add layer
			DataRowView layer;
			// The first add creates layer row "1". Every later object goes into the first row of
			// dataViewLayer.
			if(schemeControlDB1.dataViewLayer.Count == 0)
			{
				layer = schemeControlDB1.dataViewLayer.AddNew();
				layer["ID"] = "1"; 
				layer["VISIBLE"] = true;
				layer["ENABLED"] = true;
				// EndEdit commits the new layer row so it can be referenced by ID_LAYER below.
				layer.EndEdit();
			}
			else
				layer = schemeControlDB1.dataViewLayer[0];

			//TEST
			Random rand = new Random();
			Rectangle rect = new Rectangle(rand.Next(8)*30, rand.Next(5)*30, 20, 20);
			rect = schemeControlDB1.Grid.alignToGrid(rect);
			
			//Add object
			DataRowView obj;
			obj = schemeControlDB1.dataViewObject.AddNew();
			// The object ID is stored as a random int. ID_LAYER copies the chosen layer's ID.
			obj["ID"] = rand.Next(1000000); 
			obj["ID_LAYER"] = layer["ID"];
			obj["VISIBLE"] = true;
			obj["ENABLED"] = true;
			obj["X"] = rect.Left;
			obj["Y"] = rect.Top;
			obj["W"] = rect.Width; 
			obj["H"] = rect.Height; 
			obj["SELECTED"] = false;	
			// Puts a value from "D0" to "D9" in the demo column, which painting mode (1) prints.
			obj["DEMO_COLUMN"] = "D" + rand.Next(10);	
			obj.EndEdit();
			// When AutoRefresh is on the control redraws by itself. Otherwise the form refreshes
			// it here.
			if(!schemeControlDB1.AutoRefresh) schemeControlDB1.Refresh();

			groupBoxDBCaption();
		}

		private void buttonDeleteSelectedDB_Click(object sender, System.EventArgs e)
		{
			// The loop walks backwards so that deleting a row does not shift the indexes of rows
			// not yet visited.
			for(int i = schemeControlDB1.dataViewObject.Count-1; i >= 0 ; i--)
			{
				DataRowView rv = schemeControlDB1.dataViewObject[i];
				if((bool)rv["SELECTED"]) rv.Delete();
			}
			schemeControlDB1.SelectedObjects = null;
			groupBoxDBCaption();
		}

		/// <summary>
		/// Mirrors the array editor's painting handler. When painting is enabled it draws a lime
		/// ellipse at (1,1,102,52) scaled by zoom.
		/// </summary>
		private void schemeControlDB1_Painting(object theSender, double theZoom, PaintEventArgs e, System.ComponentModel.CancelEventArgs c)
		{
			if(radioButtonInternalPaintingDB.Checked) return;

			Rectangle r = new Rectangle(1,1,102,52);
			r = SchemeControl.getZoomedRectangle(r,theZoom);
			e.Graphics.FillEllipse(Brushes.Lime,r);
		}

		private void schemeControlDB1_ObjectPainting(object theSender, DataRowView theDataRow, double theZoom, PaintEventArgs e, System.ComponentModel.CancelEventArgs c)
		{
			if(radioButtonInternalPaintingDB.Checked) return;

			// Coordinates are read as doubles and scaled by zoom, then truncated. X=90 at zoom 1.5
			// gives 135.
			int x = (int)((double)theDataRow["X"]*theZoom);
			int y = (int)((double)theDataRow["Y"]*theZoom);
			int w = (int)((double)theDataRow["W"]*theZoom);
			int h = (int)((double)theDataRow["H"]*theZoom);
			Rectangle rectangle = new Rectangle(x,y,w,h);
			
			
			bool isSelected = (bool)theDataRow["SELECTED"];

			//TEST BEGIN
			if(radioButtonExternalPaintingDB_1.Checked)
			{
				if(isSelected) e.Graphics.FillEllipse(Brushes.Yellow,rectangle);
				e.Graphics.DrawEllipse(Pens.Blue,rectangle);
				// Shrinks the box by 4*zoom at both top and bottom. At zoom 1 a 20-high box
				// becomes 12 high, starting 4 lower, which gives the text a margin.
				rectangle.Inflate(0,(int)(-4.0 * theZoom));
				e.Graphics.DrawString((string)theDataRow["DEMO_COLUMN"],SchemeUtil.getZoomedFont(SystemFonts.DefaultFont,theZoom),Brushes.Red,rectangle);
			}
			else
			{
				int imageIndex;
				if(isSelected) 
					imageIndex = 10;
				else
					imageIndex = int.Parse(((string)theDataRow["ID"])[0].ToString());
				e.Graphics.DrawImage(imageList1.Images[imageIndex], rectangle);
			}
			//TEST END

			c.Cancel = true;
		}

		private void groupBoxDBCaption()
		{
			// The count comes from dataViewObject, so it reflects rows visible in that view.
			groupBoxDB.Text = schemeControlDB1.GetType() +" Objects:" + schemeControlDB1.dataViewObject.Count;
		}

		private void checkBoxAutoRefreshDB_CheckedChanged(object sender, System.EventArgs e)
		{
			// When this is unchecked, buttonAddDB_Click refreshes the control itself after each
			// add.
			schemeControlDB1.AutoRefresh = checkBoxAutoRefreshDB.Checked;
		}

		private void schemeControlDB1_MouseMove(object sender, MouseEventArgs e)
		{		
			toolStripStatusLabel1.Text = string.Format("X:{0} Y:{1}",schemeControlDB1.getActualInt(e.X),schemeControlDB1.getActualInt(e.Y));
		}


		private void toEventLogDB(string theText,object theObject)
		{
			DataRowView rv = theObject as DataRowView;
			// The rectangle is built by truncating the double columns X, Y, W and H to ints.
			// Objects that are not a DataRowView are not logged.
			if(rv != null) toEventLog(string.Format("{0} Id: {1}, Rect:{2}",theText,rv["Id"],new Rectangle((int)(double)rv["X"],(int)(double)rv["Y"],(int)(double)rv["W"],(int)(double)rv["H"])));
		
		}

		private void schemeControlDB1_ObjectSelected(object theSender, object theObject)
		{		
			toEventLogDB("ObjectSelected.",theObject);
		}

		private void schemeControlDB1_ObjectMoved(object theSender, object theObject, System.Drawing.Rectangle theNewRectangle, System.ComponentModel.CancelEventArgs e)
		{		
			toEventLogDB("ObjectMoved.",theObject);
		}

		private void schemeControlDB1_ObjectMoving(object theSender, object theObject, System.ComponentModel.CancelEventArgs e)
		{		
			toEventLogDB("ObjectMoving.",theObject);
		}


		private void buttonFindDB_Click(object sender, System.EventArgs e)
		{
			//FIND By DataGridView current row
			CurrencyManager currencyManager = (CurrencyManager)dataGridViewObject.BindingContext[dataGridViewObject.DataSource,dataGridViewObject.DataMember];
			// Position is negative when the grid has no current row, and in that case nothing
			// happens.
			if(currencyManager.Position <0) return;
			DataRowView rv = (DataRowView)currencyManager.Current;
			// Finds the centre of the row's rectangle. X=90 and W=20 give 100, and Y=60 and H=20
			// give 70.
			schemeControlDB1.findPoint((int)((double)rv["X"]+(double)rv["W"]/2.0),(int)((double)rv["Y"]+(double)rv["H"]/2.0));

			// The grid's row view itself becomes the selection, so the editor selects that same
			// object.
			schemeControlDB1.SelectedObject = rv;
		}


		#endregion
	}
}
