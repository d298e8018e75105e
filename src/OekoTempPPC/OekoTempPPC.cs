/*
 * Runs the Windows Forms front end for a heating controller that is reached over a serial port. A
 * start panel lets the user pick the port. After Start, a tab control shows three pages: one
 * DataGrid for the controller's DataSet tables, per-circuit settings for three heating circuits,
 * and display and diagnose options. The constructor restores the saved port, diagnose level and
 * font size from row 0 of the Settings table, binds the grid through a BindingSource and prepares
 * an overlay TextBox for editing cells. Most user changes become controller tasks and disable the
 * tab control until a task's done event or the next controller event enables it again. Each
 * controller event also repaints the grid and reloads the circuit controls, and ShutDown writes
 * the diagnose level and font size back into the Settings row before disposing the controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OekoTempPPC
{
    public class OekoTempPPC : System.Windows.Forms.Form
    {
        private const string Version = "1.6.0.0";

        #region Properties

        /// <summary>
        /// Container for the components created with it, such as bdsOekoTemp; Dispose releases them
        /// through it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Die OekoTempControl stellt den Kontakt zum Regler her.
        /// 
        /// Diese Einheit enthält auch das Typisierte Dataset für die Tabellen
        /// </summary>
        private Brarador.OekoTempControl oekoTempCtrl;

        // for global bindings
        private System.Windows.Forms.BindingSource bdsOekoTemp;

        /// <summary>
        /// One style per DataTable. The grid uses the style whose MappingName equals the table
        /// chosen through bdsOekoTemp.DataMember, so switching tables also switches the column
        /// layout.
        /// </summary>
        private System.Windows.Forms.DataGridTableStyle tsOekoTemp;
        private System.Windows.Forms.DataGridTableStyle tsDigiOut;
        private System.Windows.Forms.DataGridTableStyle tsParams;

        // For de Datagrid edit control
        private System.Windows.Forms.TextBox txtGridEdit;
        /// <summary>
        /// Cell saved by dgOekoTemp_Click. txtGridEdit_KeyDown writes the edited text to this cell,
        /// not to whatever cell is current when Enter is pressed.
        /// </summary>
        private System.Windows.Forms.DataGridCell currentCell;

        /// <summary>
        /// Anzeige der Datagrids für Temperaturen, Ausgänge und Parameter
        /// </summary>
        private System.Windows.Forms.TabControl tbctrlMain;
        /// <summary>
        /// Holds the EditMode toggle; its Checked state decides whether a grid click opens the edit
        /// box.
        /// </summary>
        private System.Windows.Forms.ContextMenu cMnuTables;
        private System.Windows.Forms.MenuItem mnuEditTab;
        private System.Windows.Forms.DataGrid dgOekoTemp;

        // For Start Panel
        private System.Windows.Forms.Panel pnlStart;
        /// <summary>
        /// Both dialogs filter for .xml, the format in which the Parameter table is written and
        /// read.
        /// </summary>
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private System.Windows.Forms.MainMenu mainMenu;

        #endregion Properties

        #region Menu

        #region File Menu
        /// <summary>
        /// File menu for saving and loading the Parameter table; the table menu handlers enable it
        /// only while that table is shown.
        /// </summary>
        private System.Windows.Forms.MenuItem mnuFile;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem mnuLoadParameter;

        #endregion File Menu

        #region Parameter
        /// <summary>
        /// Reads parameters from the controller or sends them to it; it is enabled and disabled
        /// together with the File menu.
        /// </summary>
        private System.Windows.Forms.MenuItem mnuParameter;
        private System.Windows.Forms.MenuItem mnuReadParamsFromCtrl;
        private System.Windows.Forms.MenuItem mnuWriteParamsToCtrl;
        #endregion Parameter

        #region Select Menu
        /// <summary>
        /// Disabled in InitializeComponent and enabled only by btnStart_Click, after the controller
        /// has started.
        /// </summary>
        private System.Windows.Forms.MenuItem mnuSelect;
        private System.Windows.Forms.MenuItem mnuTemperatures;
        private System.Windows.Forms.MenuItem mnuDigiOut;
        private System.Windows.Forms.MenuItem mnuParam;
        private System.Windows.Forms.MenuItem mnuSetting;
        #endregion Select Menu

        private System.Windows.Forms.MenuItem mnuExit;

        #endregion Menu


        #region Properties for Heizkreiscontrol
        System.Windows.Forms.TabPage tbpgHK;
        private System.Windows.Forms.Panel pnlHK;
        private System.Windows.Forms.Panel pnlOffset;
        private System.Windows.Forms.Panel pnlComon;
        private System.Windows.Forms.Label lblOffset_Night0;
        private System.Windows.Forms.Label lblOffset_Day0;
        private System.Windows.Forms.Label lblOffset_NightPlus;
        private System.Windows.Forms.Label lblOffset_DayPlus;
        private System.Windows.Forms.Label lblOffset_NightMinus;
        private System.Windows.Forms.Label lblOffset_DayMinus;
        private System.Windows.Forms.Label lblOffset_NightValue;
        private System.Windows.Forms.Label lblOffset_DayValue;
        private System.Windows.Forms.TrackBar trbOffsetNight;
        private System.Windows.Forms.Label lblOffset_Night;
        private System.Windows.Forms.TrackBar trbOffsetDay;
        private System.Windows.Forms.Label lblOffset;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlParty;
        private System.Windows.Forms.RadioButton rbParty_Off;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton rbParty_NightWindow;
        private System.Windows.Forms.RadioButton rbParty_DayWindow;
        private System.Windows.Forms.RadioButton rbParty_Night;
        private System.Windows.Forms.RadioButton rbParty_Day;
        private System.Windows.Forms.Panel pnlOnOff;
        private System.Windows.Forms.RadioButton rbOnOff_Level;
        private System.Windows.Forms.RadioButton rbOnOff_AlwaysOn;
        private System.Windows.Forms.RadioButton rbOnOff_OverPlus;
        private System.Windows.Forms.RadioButton rbOnOff_AntiFreez;
        private System.Windows.Forms.RadioButton rbOnOff_Off;
        private System.Windows.Forms.Label lblOnOff;
        private System.Windows.Forms.Label lblLevelMin;
        private System.Windows.Forms.Label lblLevelVal;
        private System.Windows.Forms.Label lblLevelMax;
        /// <summary>
        /// Range 4 to 30. In threshold mode its value is itself the on/off setting sent to the
        /// controller.
        /// </summary>
        private System.Windows.Forms.TrackBar trbLevel;
        private System.Windows.Forms.Panel pnlVacation;
        private System.Windows.Forms.Label lblVacation;
        private System.Windows.Forms.CheckBox cbVacOnOf;
        private System.Windows.Forms.Label lblHkCommon;
        private System.Windows.Forms.Panel pnlHkSelect;
        private System.Windows.Forms.RadioButton rbHk3;
        private System.Windows.Forms.RadioButton rbHk2;
        private System.Windows.Forms.RadioButton rbHk1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblBoiler;
        private System.Windows.Forms.RadioButton rbKesselWWHK;
        private System.Windows.Forms.RadioButton rbKesselWW;
        private System.Windows.Forms.RadioButton rbKesselHK;
        private System.Windows.Forms.RadioButton rbKesselSperre;
        private System.Windows.Forms.RadioButton rbKesselAus;

        #endregion Properties for Heizkreiscontrol




        #region Startup stuff
        private System.Windows.Forms.ComboBox cbxComPort;
        private System.Windows.Forms.Label lblComPort;
        private System.Windows.Forms.Button btnStart;
        /// <summary>
        /// Für das Diagnose Logging
        /// </summary>
        /// 
        private System.Windows.Forms.TabPage tbpgSettings;
        private System.Windows.Forms.Panel pnlSettings;
        private System.Windows.Forms.TabPage tbpgDataSet;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbFontSize12;
        private System.Windows.Forms.RadioButton rbFontSize11;
        private System.Windows.Forms.RadioButton rbFontSize10;
        private System.Windows.Forms.RadioButton rbFontSize9;
        private System.Windows.Forms.Label lblFontSize;
        #endregion Startup stuff

        #region Diagnose
        private System.Windows.Forms.Panel pnlDiag;
        private System.Windows.Forms.RadioButton rbDiagError;
        private System.Windows.Forms.RadioButton rbDiagOff;
        private System.Windows.Forms.Label lblDiagTitle;
        private System.Windows.Forms.RadioButton rbDiagErrorWarningInfo;
        private System.Windows.Forms.RadioButton rbDiagErrorWarning;
        #endregion Diagnose
        #region Window State
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblOekoTempTitle;

        #endregion Window State

        // Selektierter Heizkreis
        private int selectedHK;

        #region Destructor
        /// <summary>
        /// Releases the component container when disposing is true, then lets the base Form release
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Destructor

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OekoTempPPC));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.mnuSelect = new System.Windows.Forms.MenuItem();
            this.mnuTemperatures = new System.Windows.Forms.MenuItem();
            this.mnuDigiOut = new System.Windows.Forms.MenuItem();
            this.mnuParam = new System.Windows.Forms.MenuItem();
            this.mnuSetting = new System.Windows.Forms.MenuItem();
            this.mnuParameter = new System.Windows.Forms.MenuItem();
            this.mnuWriteParamsToCtrl = new System.Windows.Forms.MenuItem();
            this.mnuReadParamsFromCtrl = new System.Windows.Forms.MenuItem();
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnuLoadParameter = new System.Windows.Forms.MenuItem();
            this.bdsOekoTemp = new System.Windows.Forms.BindingSource(this.components);
            this.tbctrlMain = new System.Windows.Forms.TabControl();
            this.tbpgDataSet = new System.Windows.Forms.TabPage();
            this.dgOekoTemp = new System.Windows.Forms.DataGrid();
            this.cMnuTables = new System.Windows.Forms.ContextMenu();
            this.mnuEditTab = new System.Windows.Forms.MenuItem();
            this.tbpgHK = new System.Windows.Forms.TabPage();
            this.pnlHK = new System.Windows.Forms.Panel();
            this.pnlVacation = new System.Windows.Forms.Panel();
            this.cbVacOnOf = new System.Windows.Forms.CheckBox();
            this.lblVacation = new System.Windows.Forms.Label();
            this.pnlOnOff = new System.Windows.Forms.Panel();
            this.lblLevelMin = new System.Windows.Forms.Label();
            this.lblLevelVal = new System.Windows.Forms.Label();
            this.lblLevelMax = new System.Windows.Forms.Label();
            this.trbLevel = new System.Windows.Forms.TrackBar();
            this.rbOnOff_Level = new System.Windows.Forms.RadioButton();
            this.rbOnOff_AlwaysOn = new System.Windows.Forms.RadioButton();
            this.rbOnOff_OverPlus = new System.Windows.Forms.RadioButton();
            this.rbOnOff_AntiFreez = new System.Windows.Forms.RadioButton();
            this.rbOnOff_Off = new System.Windows.Forms.RadioButton();
            this.lblOnOff = new System.Windows.Forms.Label();
            this.pnlParty = new System.Windows.Forms.Panel();
            this.rbParty_NightWindow = new System.Windows.Forms.RadioButton();
            this.rbParty_DayWindow = new System.Windows.Forms.RadioButton();
            this.rbParty_Night = new System.Windows.Forms.RadioButton();
            this.rbParty_Day = new System.Windows.Forms.RadioButton();
            this.rbParty_Off = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.pnlOffset = new System.Windows.Forms.Panel();
            this.lblOffset_Night0 = new System.Windows.Forms.Label();
            this.lblOffset_Day0 = new System.Windows.Forms.Label();
            this.lblOffset_NightPlus = new System.Windows.Forms.Label();
            this.lblOffset_DayPlus = new System.Windows.Forms.Label();
            this.lblOffset_NightMinus = new System.Windows.Forms.Label();
            this.lblOffset_DayMinus = new System.Windows.Forms.Label();
            this.lblOffset_NightValue = new System.Windows.Forms.Label();
            this.lblOffset_DayValue = new System.Windows.Forms.Label();
            this.trbOffsetNight = new System.Windows.Forms.TrackBar();
            this.lblOffset_Night = new System.Windows.Forms.Label();
            this.trbOffsetDay = new System.Windows.Forms.TrackBar();
            this.lblOffset = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlComon = new System.Windows.Forms.Panel();
            this.tbpgSettings = new System.Windows.Forms.TabPage();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbFontSize12 = new System.Windows.Forms.RadioButton();
            this.rbFontSize11 = new System.Windows.Forms.RadioButton();
            this.rbFontSize10 = new System.Windows.Forms.RadioButton();
            this.rbFontSize9 = new System.Windows.Forms.RadioButton();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.pnlDiag = new System.Windows.Forms.Panel();
            this.rbDiagErrorWarningInfo = new System.Windows.Forms.RadioButton();
            this.rbDiagErrorWarning = new System.Windows.Forms.RadioButton();
            this.rbDiagError = new System.Windows.Forms.RadioButton();
            this.rbDiagOff = new System.Windows.Forms.RadioButton();
            this.lblDiagTitle = new System.Windows.Forms.Label();
            this.pnlStart = new System.Windows.Forms.Panel();
            this.lblOekoTempTitle = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.cbxComPort = new System.Windows.Forms.ComboBox();
            this.lblComPort = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.lblHkCommon = new System.Windows.Forms.Label();
            this.pnlHkSelect = new System.Windows.Forms.Panel();
            this.rbHk3 = new System.Windows.Forms.RadioButton();
            this.rbHk2 = new System.Windows.Forms.RadioButton();
            this.rbHk1 = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblBoiler = new System.Windows.Forms.Label();
            this.rbKesselWWHK = new System.Windows.Forms.RadioButton();
            this.rbKesselWW = new System.Windows.Forms.RadioButton();
            this.rbKesselHK = new System.Windows.Forms.RadioButton();
            this.rbKesselSperre = new System.Windows.Forms.RadioButton();
            this.rbKesselAus = new System.Windows.Forms.RadioButton();
            this.tbctrlMain.SuspendLayout();
            this.tbpgDataSet.SuspendLayout();
            this.tbpgHK.SuspendLayout();
            this.pnlHK.SuspendLayout();
            this.pnlVacation.SuspendLayout();
            this.pnlOnOff.SuspendLayout();
            this.pnlParty.SuspendLayout();
            this.pnlOffset.SuspendLayout();
            this.pnlComon.SuspendLayout();
            this.tbpgSettings.SuspendLayout();
            this.pnlSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlDiag.SuspendLayout();
            this.pnlStart.SuspendLayout();
            this.pnlHkSelect.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.mnuExit);
            this.mainMenu.MenuItems.Add(this.mnuSelect);
            this.mainMenu.MenuItems.Add(this.mnuParameter);
            this.mainMenu.MenuItems.Add(this.mnuFile);
            // 
            // mnuExit
            // 
            this.mnuExit.Text = "Beenden";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuSelect
            // 
            this.mnuSelect.Enabled = false;
            this.mnuSelect.MenuItems.Add(this.mnuTemperatures);
            this.mnuSelect.MenuItems.Add(this.mnuDigiOut);
            this.mnuSelect.MenuItems.Add(this.mnuParam);
            this.mnuSelect.MenuItems.Add(this.mnuSetting);
            this.mnuSelect.Text = "Tabellen";
            // 
            // mnuTemperatures
            // 
            this.mnuTemperatures.Text = "Temperaturen";
            this.mnuTemperatures.Click += new System.EventHandler(this.mnuTemperatures_Click);
            // 
            // mnuDigiOut
            // 
            this.mnuDigiOut.Text = "Ausgänge";
            this.mnuDigiOut.Click += new System.EventHandler(this.mnuDigiOut_Click);
            // 
            // mnuParam
            // 
            this.mnuParam.Text = "Parameter";
            this.mnuParam.Click += new System.EventHandler(this.mnuParam_Click);
            // 
            // mnuSetting
            // 
            this.mnuSetting.Text = "Einstellungen";
            this.mnuSetting.Click += new System.EventHandler(this.mnuSetting_Click);
            // 
            // mnuParameter
            // 
            this.mnuParameter.MenuItems.Add(this.mnuWriteParamsToCtrl);
            this.mnuParameter.MenuItems.Add(this.mnuReadParamsFromCtrl);
            this.mnuParameter.Text = "Parameter";
            // 
            // mnuWriteParamsToCtrl
            // 
            this.mnuWriteParamsToCtrl.Text = "zum Regler senden";
            this.mnuWriteParamsToCtrl.Click += new System.EventHandler(this.mnuSendParams_Click);
            // 
            // mnuReadParamsFromCtrl
            // 
            this.mnuReadParamsFromCtrl.Text = "vom Regler laden";
            this.mnuReadParamsFromCtrl.Click += new System.EventHandler(this.mnuReadParams_Click);
            // 
            // mnuFile
            // 
            this.mnuFile.MenuItems.Add(this.menuItem5);
            this.mnuFile.MenuItems.Add(this.mnuLoadParameter);
            this.mnuFile.Text = "Datei";
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Parameter speichern";
            this.menuItem5.Click += new System.EventHandler(this.mnuSaveParamFile_Click);
            // 
            // mnuLoadParameter
            // 
            this.mnuLoadParameter.Text = "Parameter laden";
            this.mnuLoadParameter.Click += new System.EventHandler(this.mnuLoadParamFile_Click);
            // 
            // bdsOekoTemp
            // 
            this.bdsOekoTemp.PositionChanged += new System.EventHandler(this.bdsOekoTemp_PositionChanged);
            // 
            // tbctrlMain
            // 
            this.tbctrlMain.Controls.Add(this.tbpgDataSet);
            this.tbctrlMain.Controls.Add(this.tbpgHK);
            this.tbctrlMain.Controls.Add(this.tbpgSettings);
            this.tbctrlMain.Dock = System.Windows.Forms.DockStyle.None;
            this.tbctrlMain.Location = new System.Drawing.Point(0, 0);
            this.tbctrlMain.Name = "tbctrlMain";
            this.tbctrlMain.SelectedIndex = 0;
            this.tbctrlMain.Size = new System.Drawing.Size(227, 271);
            this.tbctrlMain.TabIndex = 0;
            this.tbctrlMain.Visible = false;
            // 
            // tbpgDataSet
            // 
            this.tbpgDataSet.AutoScroll = true;
            this.tbpgDataSet.BackColor = System.Drawing.SystemColors.Highlight;
            this.tbpgDataSet.Controls.Add(this.dgOekoTemp);
            this.tbpgDataSet.Location = new System.Drawing.Point(0, 0);
            this.tbpgDataSet.Name = "tbpgDataSet";
            this.tbpgDataSet.Size = new System.Drawing.Size(227, 248);
            this.tbpgDataSet.Text = "Tabellen";
            // 
            // dgOekoTemp
            // 
            this.dgOekoTemp.BackgroundColor = System.Drawing.Color.FromArgb(((byte)(128)), ((byte)(128)), ((byte)(128)));
            this.dgOekoTemp.ContextMenu = this.cMnuTables;
            this.dgOekoTemp.DataSource = this.bdsOekoTemp;
            this.dgOekoTemp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgOekoTemp.Location = new System.Drawing.Point(0, 0);
            this.dgOekoTemp.Name = "dgOekoTemp";
            this.dgOekoTemp.Size = new System.Drawing.Size(227, 248);
            this.dgOekoTemp.TabIndex = 7;
            this.dgOekoTemp.Click += new System.EventHandler(this.dgOekoTemp_Click);
            // 
            // cMnuTables
            // 
            this.cMnuTables.MenuItems.Add(this.mnuEditTab);
            this.cMnuTables.Popup += new System.EventHandler(this.cMnuTables_Popup);
            // 
            // mnuEditTab
            // 
            this.mnuEditTab.Text = "EditMode";
            this.mnuEditTab.Click += new System.EventHandler(this.mnuEditMode_Click);
            // 
            // tbpgHK
            // 
            this.tbpgHK.AutoScroll = true;
            this.tbpgHK.Controls.Add(this.pnlHK);
            this.tbpgHK.Location = new System.Drawing.Point(0, 0);
            this.tbpgHK.Name = "tbpgHK";
            this.tbpgHK.Size = new System.Drawing.Size(227, 248);
            this.tbpgHK.Text = "Heizkreise";
            // 
            // pnlHK
            // 
            this.pnlHK.BackColor = System.Drawing.SystemColors.ControlText;
            this.pnlHK.Controls.Add(this.pnlVacation);
            this.pnlHK.Controls.Add(this.pnlOnOff);
            this.pnlHK.Controls.Add(this.pnlParty);
            this.pnlHK.Controls.Add(this.pnlOffset);
            this.pnlHK.Controls.Add(this.pnlComon);
            this.pnlHK.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHK.Location = new System.Drawing.Point(0, 0);
            this.pnlHK.Name = "pnlHK";
            this.pnlHK.Size = new System.Drawing.Size(214, 720);
            // 
            // pnlVacation
            // 
            this.pnlVacation.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlVacation.Controls.Add(this.cbVacOnOf);
            this.pnlVacation.Controls.Add(this.lblVacation);
            this.pnlVacation.Location = new System.Drawing.Point(0, 670);
            this.pnlVacation.Name = "pnlVacation";
            this.pnlVacation.Size = new System.Drawing.Size(227, 57);
            // 
            // cbVacOnOf
            // 
            this.cbVacOnOf.Location = new System.Drawing.Point(5, 24);
            this.cbVacOnOf.Name = "cbVacOnOf";
            this.cbVacOnOf.Size = new System.Drawing.Size(100, 20);
            this.cbVacOnOf.TabIndex = 15;
            this.cbVacOnOf.Text = "Ein /Aus";
            this.cbVacOnOf.Click += new System.EventHandler(this.VacationOnOffClicked);
            // 
            // lblVacation
            // 
            this.lblVacation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline);
            this.lblVacation.Location = new System.Drawing.Point(4, 1);
            this.lblVacation.Name = "lblVacation";
            this.lblVacation.Size = new System.Drawing.Size(100, 20);
            this.lblVacation.Text = "Urlaub";
            // 
            // pnlOnOff
            // 
            this.pnlOnOff.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlOnOff.Controls.Add(this.lblLevelMin);
            this.pnlOnOff.Controls.Add(this.lblLevelVal);
            this.pnlOnOff.Controls.Add(this.lblLevelMax);
            this.pnlOnOff.Controls.Add(this.trbLevel);
            this.pnlOnOff.Controls.Add(this.rbOnOff_Level);
            this.pnlOnOff.Controls.Add(this.rbOnOff_AlwaysOn);
            this.pnlOnOff.Controls.Add(this.rbOnOff_OverPlus);
            this.pnlOnOff.Controls.Add(this.rbOnOff_AntiFreez);
            this.pnlOnOff.Controls.Add(this.rbOnOff_Off);
            this.pnlOnOff.Controls.Add(this.lblOnOff);
            this.pnlOnOff.Location = new System.Drawing.Point(0, 489);
            this.pnlOnOff.Name = "pnlOnOff";
            this.pnlOnOff.Size = new System.Drawing.Size(229, 179);
            // 
            // lblLevelMin
            // 
            this.lblLevelMin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLevelMin.Location = new System.Drawing.Point(13, 160);
            this.lblLevelMin.Name = "lblLevelMin";
            this.lblLevelMin.Size = new System.Drawing.Size(18, 22);
            this.lblLevelMin.Text = "4";
            // 
            // lblLevelVal
            // 
            this.lblLevelVal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLevelVal.Location = new System.Drawing.Point(104, 98);
            this.lblLevelVal.Name = "lblLevelVal";
            this.lblLevelVal.Size = new System.Drawing.Size(40, 20);
            this.lblLevelVal.Text = "30";
            // 
            // lblLevelMax
            // 
            this.lblLevelMax.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLevelMax.Location = new System.Drawing.Point(195, 160);
            this.lblLevelMax.Name = "lblLevelMax";
            this.lblLevelMax.Size = new System.Drawing.Size(22, 23);
            this.lblLevelMax.Text = "30";
            // 
            // trbLevel
            // 
            this.trbLevel.Location = new System.Drawing.Point(7, 128);
            this.trbLevel.Maximum = 30;
            this.trbLevel.Minimum = 4;
            this.trbLevel.Name = "trbLevel";
            this.trbLevel.Size = new System.Drawing.Size(205, 31);
            this.trbLevel.TabIndex = 13;
            this.trbLevel.Tag = "2";
            this.trbLevel.TickFrequency = 2;
            this.trbLevel.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trbLevel.Value = 4;
            this.trbLevel.ValueChanged += new System.EventHandler(this.trb_ValueChanged);
            // 
            // rbOnOff_Level
            // 
            this.rbOnOff_Level.Location = new System.Drawing.Point(5, 96);
            this.rbOnOff_Level.Name = "rbOnOff_Level";
            this.rbOnOff_Level.Size = new System.Drawing.Size(127, 20);
            this.rbOnOff_Level.TabIndex = 1;
            this.rbOnOff_Level.TabStop = false;
            this.rbOnOff_Level.Text = "Schwellwert";
            this.rbOnOff_Level.Click += new System.EventHandler(this.rbOnOffClicked);
            // 
            // rbOnOff_AlwaysOn
            // 
            this.rbOnOff_AlwaysOn.Location = new System.Drawing.Point(5, 78);
            this.rbOnOff_AlwaysOn.Name = "rbOnOff_AlwaysOn";
            this.rbOnOff_AlwaysOn.Size = new System.Drawing.Size(115, 20);
            this.rbOnOff_AlwaysOn.TabIndex = 1;
            this.rbOnOff_AlwaysOn.TabStop = false;
            this.rbOnOff_AlwaysOn.Text = "Immer An";
            this.rbOnOff_AlwaysOn.Click += new System.EventHandler(this.rbOnOffClicked);
            // 
            // rbOnOff_OverPlus
            // 
            this.rbOnOff_OverPlus.Location = new System.Drawing.Point(5, 60);
            this.rbOnOff_OverPlus.Name = "rbOnOff_OverPlus";
            this.rbOnOff_OverPlus.Size = new System.Drawing.Size(115, 20);
            this.rbOnOff_OverPlus.TabIndex = 1;
            this.rbOnOff_OverPlus.TabStop = false;
            this.rbOnOff_OverPlus.Text = "Überschuß";
            this.rbOnOff_OverPlus.Click += new System.EventHandler(this.rbOnOffClicked);
            // 
            // rbOnOff_AntiFreez
            // 
            this.rbOnOff_AntiFreez.Location = new System.Drawing.Point(5, 42);
            this.rbOnOff_AntiFreez.Name = "rbOnOff_AntiFreez";
            this.rbOnOff_AntiFreez.Size = new System.Drawing.Size(115, 20);
            this.rbOnOff_AntiFreez.TabIndex = 1;
            this.rbOnOff_AntiFreez.TabStop = false;
            this.rbOnOff_AntiFreez.Text = "Frostschutz";
            this.rbOnOff_AntiFreez.Click += new System.EventHandler(this.rbOnOffClicked);
            // 
            // rbOnOff_Off
            // 
            this.rbOnOff_Off.Checked = true;
            this.rbOnOff_Off.Location = new System.Drawing.Point(5, 24);
            this.rbOnOff_Off.Name = "rbOnOff_Off";
            this.rbOnOff_Off.Size = new System.Drawing.Size(115, 20);
            this.rbOnOff_Off.TabIndex = 1;
            this.rbOnOff_Off.Text = "Aus";
            this.rbOnOff_Off.Click += new System.EventHandler(this.rbOnOffClicked);
            // 
            // lblOnOff
            // 
            this.lblOnOff.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline);
            this.lblOnOff.Location = new System.Drawing.Point(4, 1);
            this.lblOnOff.Name = "lblOnOff";
            this.lblOnOff.Size = new System.Drawing.Size(100, 23);
            this.lblOnOff.Text = "Ein / Aus";
            // 
            // pnlParty
            // 
            this.pnlParty.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlParty.Controls.Add(this.rbParty_NightWindow);
            this.pnlParty.Controls.Add(this.rbParty_DayWindow);
            this.pnlParty.Controls.Add(this.rbParty_Night);
            this.pnlParty.Controls.Add(this.rbParty_Day);
            this.pnlParty.Controls.Add(this.rbParty_Off);
            this.pnlParty.Controls.Add(this.label11);
            this.pnlParty.Location = new System.Drawing.Point(0, 361);
            this.pnlParty.Name = "pnlParty";
            this.pnlParty.Size = new System.Drawing.Size(227, 127);
            // 
            // rbParty_NightWindow
            // 
            this.rbParty_NightWindow.Location = new System.Drawing.Point(5, 96);
            this.rbParty_NightWindow.Name = "rbParty_NightWindow";
            this.rbParty_NightWindow.Size = new System.Drawing.Size(127, 20);
            this.rbParty_NightWindow.TabIndex = 1;
            this.rbParty_NightWindow.TabStop = false;
            this.rbParty_NightWindow.Text = "Nacht Fenster";
            this.rbParty_NightWindow.Click += new System.EventHandler(this.rbPartyClicked);
            // 
            // rbParty_DayWindow
            // 
            this.rbParty_DayWindow.Location = new System.Drawing.Point(5, 78);
            this.rbParty_DayWindow.Name = "rbParty_DayWindow";
            this.rbParty_DayWindow.Size = new System.Drawing.Size(127, 20);
            this.rbParty_DayWindow.TabIndex = 1;
            this.rbParty_DayWindow.TabStop = false;
            this.rbParty_DayWindow.Text = "Tag Fenster";
            this.rbParty_DayWindow.Click += new System.EventHandler(this.rbPartyClicked);
            // 
            // rbParty_Night
            // 
            this.rbParty_Night.Location = new System.Drawing.Point(5, 60);
            this.rbParty_Night.Name = "rbParty_Night";
            this.rbParty_Night.Size = new System.Drawing.Size(127, 20);
            this.rbParty_Night.TabIndex = 1;
            this.rbParty_Night.TabStop = false;
            this.rbParty_Night.Text = "Nacht";
            this.rbParty_Night.Click += new System.EventHandler(this.rbPartyClicked);
            // 
            // rbParty_Day
            // 
            this.rbParty_Day.Location = new System.Drawing.Point(5, 42);
            this.rbParty_Day.Name = "rbParty_Day";
            this.rbParty_Day.Size = new System.Drawing.Size(127, 20);
            this.rbParty_Day.TabIndex = 1;
            this.rbParty_Day.TabStop = false;
            this.rbParty_Day.Text = "Tag";
            this.rbParty_Day.Click += new System.EventHandler(this.rbPartyClicked);
            // 
            // rbParty_Off
            // 
            this.rbParty_Off.Checked = true;
            this.rbParty_Off.Location = new System.Drawing.Point(5, 24);
            this.rbParty_Off.Name = "rbParty_Off";
            this.rbParty_Off.Size = new System.Drawing.Size(127, 20);
            this.rbParty_Off.TabIndex = 1;
            this.rbParty_Off.Text = "Aus";
            this.rbParty_Off.Click += new System.EventHandler(this.rbPartyClicked);
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline);
            this.label11.Location = new System.Drawing.Point(4, 1);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(128, 24);
            this.label11.Text = "Partyschaltung";
            // 
            // pnlOffset
            // 
            this.pnlOffset.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlOffset.Controls.Add(this.lblOffset_Night0);
            this.pnlOffset.Controls.Add(this.lblOffset_Day0);
            this.pnlOffset.Controls.Add(this.lblOffset_NightPlus);
            this.pnlOffset.Controls.Add(this.lblOffset_DayPlus);
            this.pnlOffset.Controls.Add(this.lblOffset_NightMinus);
            this.pnlOffset.Controls.Add(this.lblOffset_DayMinus);
            this.pnlOffset.Controls.Add(this.lblOffset_NightValue);
            this.pnlOffset.Controls.Add(this.lblOffset_DayValue);
            this.pnlOffset.Controls.Add(this.trbOffsetNight);
            this.pnlOffset.Controls.Add(this.lblOffset_Night);
            this.pnlOffset.Controls.Add(this.trbOffsetDay);
            this.pnlOffset.Controls.Add(this.lblOffset);
            this.pnlOffset.Controls.Add(this.label1);
            this.pnlOffset.Location = new System.Drawing.Point(0, 171);
            this.pnlOffset.Name = "pnlOffset";
            this.pnlOffset.Size = new System.Drawing.Size(227, 189);
            // 
            // lblOffset_Night0
            // 
            this.lblOffset_Night0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOffset_Night0.Location = new System.Drawing.Point(104, 157);
            this.lblOffset_Night0.Name = "lblOffset_Night0";
            this.lblOffset_Night0.Size = new System.Drawing.Size(16, 17);
            this.lblOffset_Night0.Text = "0";
            // 
            // lblOffset_Day0
            // 
            this.lblOffset_Day0.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOffset_Day0.Location = new System.Drawing.Point(104, 83);
            this.lblOffset_Day0.Name = "lblOffset_Day0";
            this.lblOffset_Day0.Size = new System.Drawing.Size(16, 17);
            this.lblOffset_Day0.Text = "0";
            // 
            // lblOffset_NightPlus
            // 
            this.lblOffset_NightPlus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOffset_NightPlus.Location = new System.Drawing.Point(198, 157);
            this.lblOffset_NightPlus.Name = "lblOffset_NightPlus";
            this.lblOffset_NightPlus.Size = new System.Drawing.Size(29, 17);
            this.lblOffset_NightPlus.Text = "10";
            // 
            // lblOffset_DayPlus
            // 
            this.lblOffset_DayPlus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOffset_DayPlus.Location = new System.Drawing.Point(198, 83);
            this.lblOffset_DayPlus.Name = "lblOffset_DayPlus";
            this.lblOffset_DayPlus.Size = new System.Drawing.Size(29, 17);
            this.lblOffset_DayPlus.Text = "10";
            // 
            // lblOffset_NightMinus
            // 
            this.lblOffset_NightMinus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOffset_NightMinus.Location = new System.Drawing.Point(2, 157);
            this.lblOffset_NightMinus.Name = "lblOffset_NightMinus";
            this.lblOffset_NightMinus.Size = new System.Drawing.Size(33, 17);
            this.lblOffset_NightMinus.Text = "-10";
            // 
            // lblOffset_DayMinus
            // 
            this.lblOffset_DayMinus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOffset_DayMinus.Location = new System.Drawing.Point(2, 83);
            this.lblOffset_DayMinus.Name = "lblOffset_DayMinus";
            this.lblOffset_DayMinus.Size = new System.Drawing.Size(33, 17);
            this.lblOffset_DayMinus.Text = "-10";
            // 
            // lblOffset_NightValue
            // 
            this.lblOffset_NightValue.Location = new System.Drawing.Point(56, 101);
            this.lblOffset_NightValue.Name = "lblOffset_NightValue";
            this.lblOffset_NightValue.Size = new System.Drawing.Size(51, 20);
            this.lblOffset_NightValue.Text = "-10";
            // 
            // lblOffset_DayValue
            // 
            this.lblOffset_DayValue.Location = new System.Drawing.Point(56, 24);
            this.lblOffset_DayValue.Name = "lblOffset_DayValue";
            this.lblOffset_DayValue.Size = new System.Drawing.Size(49, 20);
            this.lblOffset_DayValue.Text = "-10";
            // 
            // trbOffsetNight
            // 
            this.trbOffsetNight.Location = new System.Drawing.Point(2, 123);
            this.trbOffsetNight.Minimum = -10;
            this.trbOffsetNight.Name = "trbOffsetNight";
            this.trbOffsetNight.Size = new System.Drawing.Size(210, 31);
            this.trbOffsetNight.TabIndex = 12;
            this.trbOffsetNight.Tag = "1";
            this.trbOffsetNight.TickFrequency = 2;
            this.trbOffsetNight.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trbOffsetNight.ValueChanged += new System.EventHandler(this.trb_ValueChanged);
            // 
            // lblOffset_Night
            // 
            this.lblOffset_Night.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblOffset_Night.Location = new System.Drawing.Point(1, 102);
            this.lblOffset_Night.Name = "lblOffset_Night";
            this.lblOffset_Night.Size = new System.Drawing.Size(50, 20);
            this.lblOffset_Night.Text = "Nacht :";
            // 
            // trbOffsetDay
            // 
            this.trbOffsetDay.Location = new System.Drawing.Point(3, 49);
            this.trbOffsetDay.Minimum = -10;
            this.trbOffsetDay.Name = "trbOffsetDay";
            this.trbOffsetDay.Size = new System.Drawing.Size(210, 31);
            this.trbOffsetDay.TabIndex = 11;
            this.trbOffsetDay.Tag = "0";
            this.trbOffsetDay.TickFrequency = 2;
            this.trbOffsetDay.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trbOffsetDay.ValueChanged += new System.EventHandler(this.trb_ValueChanged);
            // 
            // lblOffset
            // 
            this.lblOffset.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline);
            this.lblOffset.Location = new System.Drawing.Point(4, 1);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new System.Drawing.Size(100, 21);
            this.lblOffset.Text = "Korrektur";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(1, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 21);
            this.label1.Text = "Tag :";
            // 
            // pnlComon
            // 
            this.pnlComon.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlComon.Controls.Add(this.panel2);
            this.pnlComon.Controls.Add(this.pnlHkSelect);
            this.pnlComon.Controls.Add(this.lblHkCommon);
            this.pnlComon.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlComon.Location = new System.Drawing.Point(0, 0);
            this.pnlComon.Name = "pnlComon";
            this.pnlComon.Size = new System.Drawing.Size(214, 169);
            // 
            // tbpgSettings
            // 
            this.tbpgSettings.Controls.Add(this.pnlSettings);
            this.tbpgSettings.Location = new System.Drawing.Point(0, 0);
            this.tbpgSettings.Name = "tbpgSettings";
            this.tbpgSettings.Size = new System.Drawing.Size(219, 245);
            this.tbpgSettings.Text = "Einstellungen";
            // 
            // pnlSettings
            // 
            this.pnlSettings.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.pnlSettings.Controls.Add(this.panel1);
            this.pnlSettings.Controls.Add(this.pnlDiag);
            this.pnlSettings.Location = new System.Drawing.Point(0, 0);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new System.Drawing.Size(240, 250);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbFontSize12);
            this.panel1.Controls.Add(this.rbFontSize11);
            this.panel1.Controls.Add(this.rbFontSize10);
            this.panel1.Controls.Add(this.rbFontSize9);
            this.panel1.Controls.Add(this.lblFontSize);
            this.panel1.Location = new System.Drawing.Point(3, 88);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(221, 90);
            // 
            // rbFontSize12
            // 
            this.rbFontSize12.Location = new System.Drawing.Point(121, 56);
            this.rbFontSize12.Name = "rbFontSize12";
            this.rbFontSize12.Size = new System.Drawing.Size(71, 20);
            this.rbFontSize12.TabIndex = 5;
            this.rbFontSize12.TabStop = false;
            this.rbFontSize12.Tag = "12";
            this.rbFontSize12.Text = "12pt";
            this.rbFontSize12.Click += new System.EventHandler(this.ChangeFontSize);
            // 
            // rbFontSize11
            // 
            this.rbFontSize11.Location = new System.Drawing.Point(121, 30);
            this.rbFontSize11.Name = "rbFontSize11";
            this.rbFontSize11.Size = new System.Drawing.Size(71, 20);
            this.rbFontSize11.TabIndex = 4;
            this.rbFontSize11.TabStop = false;
            this.rbFontSize11.Tag = "11";
            this.rbFontSize11.Text = "11pt";
            this.rbFontSize11.Click += new System.EventHandler(this.ChangeFontSize);
            // 
            // rbFontSize10
            // 
            this.rbFontSize10.Location = new System.Drawing.Point(4, 56);
            this.rbFontSize10.Name = "rbFontSize10";
            this.rbFontSize10.Size = new System.Drawing.Size(60, 20);
            this.rbFontSize10.TabIndex = 3;
            this.rbFontSize10.TabStop = false;
            this.rbFontSize10.Tag = "10";
            this.rbFontSize10.Text = "10pt";
            this.rbFontSize10.Click += new System.EventHandler(this.ChangeFontSize);
            // 
            // rbFontSize9
            // 
            this.rbFontSize9.Checked = true;
            this.rbFontSize9.Location = new System.Drawing.Point(4, 30);
            this.rbFontSize9.Name = "rbFontSize9";
            this.rbFontSize9.Size = new System.Drawing.Size(111, 20);
            this.rbFontSize9.TabIndex = 2;
            this.rbFontSize9.Tag = "9";
            this.rbFontSize9.Text = "9pt (normal)";
            this.rbFontSize9.Click += new System.EventHandler(this.ChangeFontSize);
            // 
            // lblFontSize
            // 
            this.lblFontSize.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.lblFontSize.Location = new System.Drawing.Point(4, 9);
            this.lblFontSize.Name = "lblFontSize";
            this.lblFontSize.Size = new System.Drawing.Size(118, 18);
            this.lblFontSize.Text = "Schriftgröße";
            // 
            // pnlDiag
            // 
            this.pnlDiag.Controls.Add(this.rbDiagErrorWarningInfo);
            this.pnlDiag.Controls.Add(this.rbDiagErrorWarning);
            this.pnlDiag.Controls.Add(this.rbDiagError);
            this.pnlDiag.Controls.Add(this.rbDiagOff);
            this.pnlDiag.Controls.Add(this.lblDiagTitle);
            this.pnlDiag.Location = new System.Drawing.Point(3, 3);
            this.pnlDiag.Name = "pnlDiag";
            this.pnlDiag.Size = new System.Drawing.Size(221, 79);
            // 
            // rbDiagErrorWarningInfo
            // 
            this.rbDiagErrorWarningInfo.Location = new System.Drawing.Point(73, 46);
            this.rbDiagErrorWarningInfo.Name = "rbDiagErrorWarningInfo";
            this.rbDiagErrorWarningInfo.Size = new System.Drawing.Size(88, 20);
            this.rbDiagErrorWarningInfo.TabIndex = 1;
            this.rbDiagErrorWarningInfo.TabStop = false;
            this.rbDiagErrorWarningInfo.Tag = "3";
            this.rbDiagErrorWarningInfo.Text = "E+W+I";
            this.rbDiagErrorWarningInfo.Click += new System.EventHandler(this.OnDiagLevelClick);
            // 
            // rbDiagErrorWarning
            // 
            this.rbDiagErrorWarning.Location = new System.Drawing.Point(73, 22);
            this.rbDiagErrorWarning.Name = "rbDiagErrorWarning";
            this.rbDiagErrorWarning.Size = new System.Drawing.Size(71, 20);
            this.rbDiagErrorWarning.TabIndex = 1;
            this.rbDiagErrorWarning.TabStop = false;
            this.rbDiagErrorWarning.Tag = "2";
            this.rbDiagErrorWarning.Text = "E+W";
            this.rbDiagErrorWarning.Click += new System.EventHandler(this.OnDiagLevelClick);
            // 
            // rbDiagError
            // 
            this.rbDiagError.Location = new System.Drawing.Point(4, 46);
            this.rbDiagError.Name = "rbDiagError";
            this.rbDiagError.Size = new System.Drawing.Size(60, 20);
            this.rbDiagError.TabIndex = 1;
            this.rbDiagError.TabStop = false;
            this.rbDiagError.Tag = "1";
            this.rbDiagError.Text = "E";
            this.rbDiagError.Click += new System.EventHandler(this.OnDiagLevelClick);
            // 
            // rbDiagOff
            // 
            this.rbDiagOff.Checked = true;
            this.rbDiagOff.Location = new System.Drawing.Point(4, 22);
            this.rbDiagOff.Name = "rbDiagOff";
            this.rbDiagOff.Size = new System.Drawing.Size(64, 20);
            this.rbDiagOff.TabIndex = 1;
            this.rbDiagOff.Tag = "0";
            this.rbDiagOff.Text = "off";
            this.rbDiagOff.Click += new System.EventHandler(this.OnDiagLevelClick);
            // 
            // lblDiagTitle
            // 
            this.lblDiagTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline);
            this.lblDiagTitle.Location = new System.Drawing.Point(4, 1);
            this.lblDiagTitle.Name = "lblDiagTitle";
            this.lblDiagTitle.Size = new System.Drawing.Size(118, 18);
            this.lblDiagTitle.Text = "Diagnose Level";
            // 
            // pnlStart
            // 
            this.pnlStart.BackColor = System.Drawing.SystemColors.Info;
            this.pnlStart.Controls.Add(this.lblOekoTempTitle);
            this.pnlStart.Controls.Add(this.pictureBox1);
            this.pnlStart.Controls.Add(this.btnStart);
            this.pnlStart.Controls.Add(this.cbxComPort);
            this.pnlStart.Controls.Add(this.lblComPort);
            this.pnlStart.Location = new System.Drawing.Point(3, 1500);
            this.pnlStart.Name = "pnlStart";
            this.pnlStart.Size = new System.Drawing.Size(237, 244);
            // 
            // lblOekoTempTitle
            // 
            this.lblOekoTempTitle.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline);
            this.lblOekoTempTitle.Location = new System.Drawing.Point(47, 14);
            this.lblOekoTempTitle.Name = "lblOekoTempTitle";
            this.lblOekoTempTitle.Size = new System.Drawing.Size(187, 20);
            this.lblOekoTempTitle.Text = "ÖkoTemp für PocketPC";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(231, 48);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(44, 130);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(136, 86);
            this.btnStart.TabIndex = 2;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // cbxComPort
            // 
            this.cbxComPort.Location = new System.Drawing.Point(44, 102);
            this.cbxComPort.Name = "cbxComPort";
            this.cbxComPort.Size = new System.Drawing.Size(136, 22);
            this.cbxComPort.TabIndex = 1;
            // 
            // lblComPort
            // 
            this.lblComPort.Location = new System.Drawing.Point(44, 79);
            this.lblComPort.Name = "lblComPort";
            this.lblComPort.Size = new System.Drawing.Size(148, 20);
            this.lblComPort.Text = "Serielle Schnittstelle :";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Parameterdateien (*.xml)|*.xml";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Parameterdateien (*.xml)|*.xml";
            // 
            // lblHkCommon
            // 
            this.lblHkCommon.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline);
            this.lblHkCommon.Location = new System.Drawing.Point(3, 4);
            this.lblHkCommon.Name = "lblHkCommon";
            this.lblHkCommon.Size = new System.Drawing.Size(110, 17);
            this.lblHkCommon.Text = "Allgemein";
            // 
            // pnlHkSelect
            // 
            this.pnlHkSelect.Controls.Add(this.rbHk3);
            this.pnlHkSelect.Controls.Add(this.rbHk2);
            this.pnlHkSelect.Controls.Add(this.rbHk1);
            this.pnlHkSelect.Location = new System.Drawing.Point(6, 23);
            this.pnlHkSelect.Name = "pnlHkSelect";
            this.pnlHkSelect.Size = new System.Drawing.Size(205, 26);
            // 
            // rbHk3
            // 
            this.rbHk3.Location = new System.Drawing.Point(152, 3);
            this.rbHk3.Name = "rbHk3";
            this.rbHk3.Size = new System.Drawing.Size(56, 17);
            this.rbHk3.TabIndex = 19;
            this.rbHk3.Tag = "2";
            this.rbHk3.Text = "HK3";
            this.rbHk3.CheckedChanged += new System.EventHandler(this.rbHk_CheckedChanged);
            // 
            // rbHk2
            // 
            this.rbHk2.Location = new System.Drawing.Point(76, 3);
            this.rbHk2.Name = "rbHk2";
            this.rbHk2.Size = new System.Drawing.Size(56, 17);
            this.rbHk2.TabIndex = 18;
            this.rbHk2.Tag = "1";
            this.rbHk2.Text = "HK2";
            this.rbHk2.CheckedChanged += new System.EventHandler(this.rbHk_CheckedChanged);
            // 
            // rbHk1
            // 
            this.rbHk1.Checked = true;
            this.rbHk1.Location = new System.Drawing.Point(3, 3);
            this.rbHk1.Name = "rbHk1";
            this.rbHk1.Size = new System.Drawing.Size(56, 17);
            this.rbHk1.TabIndex = 17;
            this.rbHk1.Tag = "0";
            this.rbHk1.Text = "HK1";
            this.rbHk1.CheckedChanged += new System.EventHandler(this.rbHk_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbKesselWWHK);
            this.panel2.Controls.Add(this.rbKesselWW);
            this.panel2.Controls.Add(this.rbKesselHK);
            this.panel2.Controls.Add(this.rbKesselSperre);
            this.panel2.Controls.Add(this.rbKesselAus);
            this.panel2.Controls.Add(this.lblBoiler);
            this.panel2.Location = new System.Drawing.Point(6, 58);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(205, 107);
            // 
            // lblBoiler
            // 
            this.lblBoiler.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Underline);
            this.lblBoiler.Location = new System.Drawing.Point(3, 0);
            this.lblBoiler.Name = "lblBoiler";
            this.lblBoiler.Size = new System.Drawing.Size(186, 16);
            this.lblBoiler.Text = "Kesselanforderung";
            // 
            // rbKesselWWHK
            // 
            this.rbKesselWWHK.Location = new System.Drawing.Point(3, 86);
            this.rbKesselWWHK.Name = "rbKesselWWHK";
            this.rbKesselWWHK.Size = new System.Drawing.Size(211, 17);
            this.rbKesselWWHK.TabIndex = 14;
            this.rbKesselWWHK.Text = "Heizkreis + Warmwasser";
            this.rbKesselWWHK.CheckedChanged += new System.EventHandler(this.rbBoilerClicked);
            // 
            // rbKesselWW
            // 
            this.rbKesselWW.Location = new System.Drawing.Point(3, 63);
            this.rbKesselWW.Name = "rbKesselWW";
            this.rbKesselWW.Size = new System.Drawing.Size(186, 17);
            this.rbKesselWW.TabIndex = 13;
            this.rbKesselWW.Text = "nur Warmwasser";
            this.rbKesselWW.CheckedChanged += new System.EventHandler(this.rbBoilerClicked);
            // 
            // rbKesselHK
            // 
            this.rbKesselHK.Location = new System.Drawing.Point(3, 40);
            this.rbKesselHK.Name = "rbKesselHK";
            this.rbKesselHK.Size = new System.Drawing.Size(183, 17);
            this.rbKesselHK.TabIndex = 12;
            this.rbKesselHK.Text = "nur Heizkreis";
            this.rbKesselHK.CheckedChanged += new System.EventHandler(this.rbBoilerClicked);
            // 
            // rbKesselSperre
            // 
            this.rbKesselSperre.Location = new System.Drawing.Point(98, 17);
            this.rbKesselSperre.Name = "rbKesselSperre";
            this.rbKesselSperre.Size = new System.Drawing.Size(88, 17);
            this.rbKesselSperre.TabIndex = 11;
            this.rbKesselSperre.Text = "Sperre";
            this.rbKesselSperre.CheckedChanged += new System.EventHandler(this.rbBoilerClicked);
            // 
            // rbKesselAus
            // 
            this.rbKesselAus.Checked = true;
            this.rbKesselAus.Location = new System.Drawing.Point(3, 17);
            this.rbKesselAus.Name = "rbKesselAus";
            this.rbKesselAus.Size = new System.Drawing.Size(75, 17);
            this.rbKesselAus.TabIndex = 10;
            this.rbKesselAus.Text = "Aus";
            this.rbKesselAus.CheckedChanged += new System.EventHandler(this.rbBoilerClicked);
            // 
            // OekoTempPPC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.pnlStart);
            this.Controls.Add(this.tbctrlMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "OekoTempPPC";
            this.Tag = "0";
            this.Text = "OekoTemp";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OekoTempPPC_Closing);
            this.tbctrlMain.ResumeLayout(false);
            this.tbpgDataSet.ResumeLayout(false);
            this.tbpgHK.ResumeLayout(false);
            this.pnlHK.ResumeLayout(false);
            this.pnlVacation.ResumeLayout(false);
            this.pnlOnOff.ResumeLayout(false);
            this.pnlParty.ResumeLayout(false);
            this.pnlOffset.ResumeLayout(false);
            this.pnlComon.ResumeLayout(false);
            this.tbpgSettings.ResumeLayout(false);
            this.pnlSettings.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlDiag.ResumeLayout(false);
            this.pnlStart.ResumeLayout(false);
            this.pnlHkSelect.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Init Functions
        /// <summary>
        /// The order of steps matters. The controller must exist before its Settings row is read,
        /// and the grid handle, data source and table styles must be ready before
        /// mnuTemperatures_Click shows the first table at the end.
        /// </summary>
        public OekoTempPPC()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Binding each value label to its TrackBar's Value keeps the number beside the slider
            // in step without extra handlers.
            lblOffset_DayValue.DataBindings.Add("Text", trbOffsetDay, "Value");
            lblOffset_NightValue.DataBindings.Add("Text", trbOffsetNight, "Value");
            lblLevelVal.DataBindings.Add("Text", trbLevel, "Value");

            // Center 'Start' Panel
            pnlStart.Dock = DockStyle.Fill;
            pnlStart.BackColor = Color.LightGreen;
            lblOekoTempTitle.BackColor = Color.Aqua;

            #region Com Port Setting
            // Gefundene Schnittstellen holen
            oekoTempCtrl = new Brarador.OekoTempControl();
            // The combo box lists the port names reported by the controller's SerialPort object;
            // the last used port is then written into its text.
            string[] comPorts = oekoTempCtrl.SerialPort.GetPortNames();

            // The handler is attached before Start, so the first controller event already
            // refreshes the grid and the circuit controls.
            oekoTempCtrl.OnOekoTempEvent += new EventHandler(oekoTempCtrl_OnOekoTempEvent);

            foreach (string aPort in comPorts)
            {
                cbxComPort.Items.Add(aPort);
            }

            // Letzte Serielle Schnittstelle setzen
            cbxComPort.Text = oekoTempCtrl.OekoTempDataSet.Tables["Settings"].Rows[0]["ComPort"].ToString();
            #endregion Com Port Setting			

            #region Diagnose Setting

            // Zuletzt gesetztes Diagnose Level holen
            if (oekoTempCtrl.OekoTempDataSet.Tables["Settings"].Rows[0]["VerboseLevel"] != DBNull.Value)
            {
                // The stored value is cast straight to VerboseLevel. A DBNull entry leaves the
                // logger at its current level.
                Brarador.FileDiagnoseRq.Instance.VerboseLevel = (Brarador.VerboseLevel)oekoTempCtrl.OekoTempDataSet.Tables["Settings"].Rows[0]["VerboseLevel"];
            }
            #endregion Diagnose Setting

            #region FontSize Settings

            // Zuletzt gesetzte Schriftgröße holen
            int fontSize = 9;
            // The default of 9 stays when the column is DBNull.
            if (oekoTempCtrl.OekoTempDataSet.Tables["Settings"].Rows[0]["FontSize"] != DBNull.Value)
            {
                // ShutDown stores a float font size, and Convert.ToInt32 rounds it back, e.g. 11.0
                // becomes 11.
                fontSize = System.Convert.ToInt32(oekoTempCtrl.OekoTempDataSet.Tables["Settings"].Rows[0]["FontSize"]);
            }

            // Schriftgröße setzen
            switch (fontSize)
            {
                // Only 9 to 12 match a radio button. Another stored size, such as 14, checks none
                // and calls no SetFont, so the fonts from InitializeComponent stay.
                case 9:
                    rbFontSize9.Checked = true;
                    SetFont(9, this);
                    break;
                case 10:
                    rbFontSize10.Checked = true;
                    SetFont(10, this);
                    break;
                case 11:
                    rbFontSize11.Checked = true;
                    SetFont(11, this);
                    break;
                case 12:
                    rbFontSize12.Checked = true;
                    SetFont(12, this);
                    break;
            }
            #endregion FontSize Settings					

            #region RadioButtons einstellen			
            // Shows the logger's level, restored or not, in the diagnose buttons. Setting Checked
            // here does not raise their Click handler, so the logger is not restarted.
            switch (Brarador.FileDiagnoseRq.Instance.VerboseLevel)
            {
                case Brarador.VerboseLevel.Off:
                    rbDiagOff.Checked = true;
                    break;
                case Brarador.VerboseLevel.Error:
                    rbDiagError.Checked = true;
                    break;
                case Brarador.VerboseLevel.Warning:
                    rbDiagErrorWarning.Checked = true;
                    break;
                case Brarador.VerboseLevel.Info:
                    rbDiagErrorWarningInfo.Checked = true;
                    break;
            }
            #endregion RadioButtons einstellen

            #region Styles und Bindings
            // Mono's DataGrid needs its window handle before the data source is bound.
            System.IntPtr gridHandle = dgOekoTemp.Handle;
            // The whole DataSet is the source; the DataMember set by the table menu handlers picks
            // the table.
            bdsOekoTemp.DataSource = oekoTempCtrl.OekoTempDataSet;

            // Die TableStyles für das grid erstellen
            InitTableStyles();

            // Add Scroll Event handlers
            AddScrollEventToDataGrid();

            // Die Edit-Textbox einrichten
            txtGridEdit = new TextBox();
            txtGridEdit.KeyDown += new KeyEventHandler(txtGridEdit_KeyDown);
            // Mono's DataGrid takes the Enter key down from its child controls; the key up still comes.
            txtGridEdit.KeyUp += new KeyEventHandler(txtGridEdit_KeyDown);
            // Stays hidden until a grid click in edit mode moves it over a cell. As a child of the
            // grid, its Bounds use the same coordinates that GetCellBounds returns.
            txtGridEdit.Visible = false;
            dgOekoTemp.Controls.Add(txtGridEdit);
            #endregion Styles und Bindings
            
            // selectedHK starts at 0, so the first heating circuit is shown until another HK
            // button is checked.
            rbHk1.Checked = true;
            
            #region Show Temperatures
            // Shows the Temperatures table and disables the Parameter and File menus.
            this.mnuTemperatures_Click(this, null);
            #endregion Show Temperatures

            // Added only after setup, because ResizeDataGrid reads txtGridEdit, which exists from
            // this point on.
            this.Resize += new System.EventHandler(this.ResizeDataGrid);
        }
        /// <summary>
        /// Searches the grid's child controls for its horizontal and vertical scroll bars and
        /// routes their ValueChanged to dgOekoTemp_Click. After scrolling, an open edit box is then
        /// moved to the current cell's new bounds or hidden. It runs before txtGridEdit is added,
        /// so only the grid's own children are scanned.
        /// </summary>
        private void AddScrollEventToDataGrid()
        {
            Type controlType;
            System.Windows.Forms.ScrollBar scrollBar;

            foreach (System.Windows.Forms.Control aControl in dgOekoTemp.Controls)
            {
                controlType = aControl.GetType();
                if (typeof(System.Windows.Forms.HScrollBar).IsAssignableFrom(controlType) |
                    typeof(System.Windows.Forms.VScrollBar).IsAssignableFrom(controlType))
                {
                    scrollBar = (System.Windows.Forms.ScrollBar)aControl;
                    scrollBar.ValueChanged += new EventHandler(dgOekoTemp_Click);
                }
            }

        }
        /// <summary>
        /// Runs for each controller event. It ends the wait cursor set by the read and write menu
        /// items, lets the controller do its sync work, repaints the grid, reloads the circuit
        /// controls and enables the tab control that the setting handlers disabled.
        /// </summary>
        private void oekoTempCtrl_OnOekoTempEvent(object sender, System.EventArgs e)
        {
            if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.WaitCursor)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            oekoTempCtrl.DoSyncWork();
            // Mono's DataGrid does not repaint when a bound value changes.
            dgOekoTemp.Invalidate();
            UpdateHKControls();
            tbctrlMain.Enabled = true;
            
            // The form's Tag starts as "0" from InitializeComponent and flips between 0 and 1 on
            // each event. The caption therefore alternates between "ÖkoTemp" and "ÖkoTemp *".
            if (System.Convert.ToInt32(Tag)==0)
            {                
                Tag = 1;
                Text = "ÖkoTemp";
            }
            else
            {
                Tag=0;
                Text="ÖkoTemp *";
            }
        }


        /// <summary>
        /// Each MappingName must equal a DataTable name used as DataMember: Temperatures, DigiOut
        /// or Parameter. The Settings table has no style and is shown with the grid's default
        /// columns.
        /// </summary>
        protected void InitTableStyles()
        {
            // Style holen
            tsOekoTemp = new DataGridTableStyle();
            tsOekoTemp.MappingName = "Temperatures";

            // Columns für die Tabelle Temperatures anlegen
            DataGridColumnStyle dgCSOekoTemp_ID = new DataGridTextBoxColumn();
            dgCSOekoTemp_ID.MappingName = "ID";
            // Width 0 hides the ID column in the temperature view while it stays part of the
            // style.
            dgCSOekoTemp_ID.Width = 0;
            tsOekoTemp.GridColumnStyles.Add(dgCSOekoTemp_ID);

            DataGridColumnStyle dgCSOekoTemp_Name = new DataGridTextBoxColumn();
            dgCSOekoTemp_Name.MappingName = "Name";
            dgCSOekoTemp_Name.HeaderText = "Bezeichnung";
            dgCSOekoTemp_Name.Width = 155;
            tsOekoTemp.GridColumnStyles.Add(dgCSOekoTemp_Name);

            DataGridColumnStyle dgCSOekoTemp_Value = new DataGridTextBoxColumn();
            dgCSOekoTemp_Value.MappingName = "Value";
            dgCSOekoTemp_Value.HeaderText = "[°C]";
            // No width is set, so this column keeps the default width of DataGridColumnStyle.
            tsOekoTemp.GridColumnStyles.Add(dgCSOekoTemp_Value);

            dgOekoTemp.TableStyles.Add(tsOekoTemp);

            // Columns für die Tabelle DigiOut anlegen
            tsDigiOut = new DataGridTableStyle();
            tsDigiOut.MappingName = "DigiOut";

            DataGridColumnStyle dgCSDigiOut_ID = new DataGridTextBoxColumn();
            dgCSDigiOut_ID.MappingName = "ID";
            dgCSDigiOut_ID.Width = 25;
            dgCSDigiOut_ID.HeaderText = "Nr.";
            tsDigiOut.GridColumnStyles.Add(dgCSDigiOut_ID);

            DataGridColumnStyle dgCSDigiOut_Name = new DataGridTextBoxColumn();
            dgCSDigiOut_Name.MappingName = "Name";
            dgCSDigiOut_Name.HeaderText = "Bezeichnung";
            dgCSDigiOut_Name.Width = 130;
            tsDigiOut.GridColumnStyles.Add(dgCSDigiOut_Name);

            DataGridColumnStyle dgCSDigiOut_Value = new DataGridTextBoxColumn();
            dgCSDigiOut_Value.MappingName = "Value";
            dgCSDigiOut_Value.Width = 60;
            dgCSDigiOut_Value.HeaderText = "An";
            tsDigiOut.GridColumnStyles.Add(dgCSDigiOut_Value);

            dgOekoTemp.TableStyles.Add(tsDigiOut);

            // Columns für die Tabelle Params anlegen
            tsParams = new DataGridTableStyle();
            tsParams.MappingName = "Parameter";

            DataGridColumnStyle dgCSParams_ID = new DataGridTextBoxColumn();
            dgCSParams_ID.MappingName = "ID";
            dgCSParams_ID.HeaderText = "Nr.";
            dgCSParams_ID.Width = 30;
            tsParams.GridColumnStyles.Add(dgCSParams_ID);

            DataGridColumnStyle dgCSParams_Name = new DataGridTextBoxColumn();
            dgCSParams_Name.MappingName = "Name";
            dgCSParams_Name.HeaderText = "Bezeichnung";
            dgCSParams_Name.Width = 140;
            tsParams.GridColumnStyles.Add(dgCSParams_Name);

            DataGridColumnStyle dgCSParams_Value = new DataGridTextBoxColumn();
            dgCSParams_Value.MappingName = "Value";
            dgCSParams_Value.HeaderText = "Wert";
            dgCSParams_Value.Width = 60;
            tsParams.GridColumnStyles.Add(dgCSParams_Value);

            dgOekoTemp.TableStyles.Add(tsParams);
        }
        /// <summary>
        /// Wired to both KeyDown and KeyUp. The Visible test lets only the first Enter event of a
        /// key press write, because that event hides the box before the second arrives. The text
        /// goes through the grid's indexer into the cell saved in currentCell, and the box is then
        /// emptied for the next edit.
        /// </summary>
        private void txtGridEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter && txtGridEdit.Visible)
            {
                txtGridEdit.Visible = false;
                dgOekoTemp[currentCell.RowNumber, currentCell.ColumnNumber] = txtGridEdit.Text;
                txtGridEdit.Text = "";
            }
        }

        #endregion Init Functions

        #region Common
        /// <summary>
        /// Both exit paths call this method. The Settings row is updated before the controller is
        /// disposed, because the DataSet is reached through the controller; the diagnose logger is
        /// stopped after that.
        /// </summary>
        protected void ShutDown()
        {
            // Processes pending window messages before the settings are saved and the controller
            // is disposed.
            System.Windows.Forms.Application.DoEvents();


            oekoTempCtrl.OekoTempDataSet.Tables["Settings"].Rows[0]["VerboseLevel"] = Brarador.FileDiagnoseRq.Instance.VerboseLevel;
            // SetFont gives every control the same size, so rbFontSize12's font size stands for
            // the whole form's size.
            oekoTempCtrl.OekoTempDataSet.Tables["Settings"].Rows[0]["FontSize"] = rbFontSize12.Font.Size;
            oekoTempCtrl.Dispose();
            Brarador.FileDiagnoseRq.Instance.Stop();

            // Both the menu Exit and the form Closing path come here.
            // Mono's Application.Exit raises Closing again, which would call ShutDown without end.
            this.Closing -= new System.ComponentModel.CancelEventHandler(this.OekoTempPPC_Closing);
            System.Windows.Forms.Application.Exit();
        }
        /// <summary>
        /// Loads the selected circuit's values from the controller into the circuit controls.
        /// Assigning a different TrackBar Value raises ValueChanged and so runs trb_ValueChanged.
        /// The boiler buttons use CheckedChanged, so rbBoilerClicked runs when they are checked
        /// here. The party and on/off buttons use Click, which setting Checked does not raise.
        /// </summary>
        protected void UpdateHKControls()
        {
            //Offset
            trbOffsetDay.Value = oekoTempCtrl.GetDayOffset(selectedHK);
            trbOffsetNight.Value = oekoTempCtrl.GetNightOffset(selectedHK);

            // Kessel
            int kesselAn = oekoTempCtrl.Parameter[138];
            // Parameter index 138 is read without selectedHK, so it is the same for every circuit.
            // Values map to 0 off, 1 circuit, 2 hot water, 3 both, 4 lock; any other value leaves
            // the buttons as they are.
            switch (kesselAn)
            {
                case 0: // Aus
                    rbKesselAus.Checked = true;
                    break;
                case 1: // HK
                    rbKesselHK.Checked = true;
                    break;
                case 2: // WW
                    rbKesselWW.Checked = true;
                    break;
                case 3: // WW + HK
                    rbKesselWWHK.Checked = true;
                    break;
                case 4: // Sperre
                    rbKesselSperre.Checked = true;
                    break;
            }

            // Party
            int partySetting = oekoTempCtrl.GetPartySetting(selectedHK);
            // Values 0 to 4 check the matching party button; any other value leaves the previous
            // check in place.
            switch (partySetting)
            {
                case 0: // Aus
                    rbParty_Off.Checked = true;
                    break;
                case 1: // HK Tag
                    rbParty_Day.Checked = true;
                    break;
                case 2: // HK Nacht
                    rbParty_Night.Checked = true;
                    break;
                case 3: // HK Auf Tag
                    rbParty_DayWindow.Checked = true;
                    break;
                case 4: // HK Auf Nacht
                    rbParty_NightWindow.Checked = true;
                    break;
            }

            int onOffSetting = oekoTempCtrl.GetOnOffSetting(selectedHK);
            // Values 0 to 3 select fixed modes. Value 4 and any value above it mean threshold
            // mode, with the value as the threshold: e.g. 22 checks Schwellwert and moves trbLevel
            // to 22. A negative value also falls to the default case.
            switch (onOffSetting)
            {
                case 0: // Aus
                    rbOnOff_Off.Checked = true;
                    break;
                case 1: // Frostschutz
                    rbOnOff_AntiFreez.Checked = true;
                    break;
                case 2: // Überschuß
                    rbOnOff_OverPlus.Checked = true;
                    break;
                case 3: // Immer an
                    rbOnOff_AlwaysOn.Checked = true;
                    break;
                case 4: // Niedriger als Schwellwert
                    rbOnOff_Level.Checked = true;
                    trbLevel.Value = 4;
                    break;
                default:
                    rbOnOff_Level.Checked = true;
                    trbLevel.Value = onOffSetting;
                    break;
            }

            // The vacation state for the circuit is a plain bool that drives the check box.
            cbVacOnOf.Checked = oekoTempCtrl.GetVacationSetting(selectedHK);
        }

        #endregion Common

        #region Event Handlers

        // Bei Beendigung
        private void OekoTempPPC_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.ShutDown();
        }


        #region Menu Event Handlers

        #region File Event Handlers
        private void mnuExit_Click(object sender, System.EventArgs e)
        {
            this.ShutDown();
        }
        #endregion File Event Handlers

        #region Table Menu Event Handlers
        /// <summary>
        /// Each table item sets DataMember to a DataTable name, so the grid shows that table with
        /// its matching style, and renames the tab. The Parameter and File menus stay disabled here
        /// because their actions apply only to the Parameter table.
        /// </summary>
        private void mnuTemperatures_Click(object sender, System.EventArgs e)
        {
            bdsOekoTemp.DataMember = "Temperatures";
            tbpgDataSet.Text = "Temperaturen";
            dgOekoTemp.Refresh();
            mnuParameter.Enabled = false;
            mnuFile.Enabled = false;
        }

        private void mnuDigiOut_Click(object sender, System.EventArgs e)
        {
            bdsOekoTemp.DataMember = "DigiOut";
            tbpgDataSet.Text = "Ausgänge";
            dgOekoTemp.Refresh();
            mnuParameter.Enabled = false;
            mnuFile.Enabled = false;
        }

        private void mnuParam_Click(object sender, System.EventArgs e)
        {
            // Only this view enables the Parameter and File menus, whose read, send, save and load
            // actions use the Parameter table.
            bdsOekoTemp.DataMember = "Parameter";
            tbpgDataSet.Text = "Parameter";
            dgOekoTemp.Refresh();
            mnuParameter.Enabled = true;
            mnuFile.Enabled = true;
        }
        /// <summary>
        /// Unlike the other table items, this one leaves the menus in their last state and does not
        /// refresh the grid.
        /// </summary>
        private void mnuSetting_Click(object sender, System.EventArgs e)
        {
            bdsOekoTemp.DataMember = "Settings";
            tbpgDataSet.Text = "Einstellungen";
        }
        #endregion Table Menu Event Handlers

        #endregion Menu Event Handlers

        private void bdsOekoTemp_PositionChanged(object sender, System.EventArgs e)
        {
            // Committing the pending edit whenever the position moves makes a value typed into one
            // row reach the DataSet before another row becomes current.
            BindingContext[oekoTempCtrl.OekoTempDataSet].EndCurrentEdit();
        }
        /// <summary>
        /// Places the overlay TextBox over the current cell when edit mode is on. Scroll-bar
        /// changes and ResizeDataGrid also call it, so it repositions the box. It returns early and
        /// leaves the box as it is when edit mode is off or the current cell is row 0, column 0.
        /// </summary>
        private void dgOekoTemp_Click(object sender, System.EventArgs e)
        {
            this.currentCell = dgOekoTemp.CurrentCell;

            if (!mnuEditTab.Checked || (currentCell.ColumnNumber == 0 && currentCell.RowNumber == 0))
            {
                return;
            }

            System.Drawing.Rectangle curCellBounds = dgOekoTemp.GetCellBounds(dgOekoTemp.CurrentCell.RowNumber, dgOekoTemp.CurrentCell.ColumnNumber);
            // A cell whose top lies above 18 pixels hides the box instead of covering the cell.
            if (curCellBounds.Top < 18)
            {
                txtGridEdit.Visible = false;
                return;
            }

            txtGridEdit.Bounds = curCellBounds;
            // The box starts with the cell's current content, so pressing Enter without typing
            // writes the same value back.
            txtGridEdit.Text = dgOekoTemp[dgOekoTemp.CurrentCell.RowNumber, dgOekoTemp.CurrentCell.ColumnNumber].ToString();
            txtGridEdit.Visible = true;
            // A hidden box takes no focus here, so it is focused once it shows.
            txtGridEdit.Focus();
        }

        /// <summary>
        /// Toggles edit mode. Turning it off hides the box and empties it, which drops any text not
        /// confirmed with Enter.
        /// </summary>
        private void mnuEditMode_Click(object sender, System.EventArgs e)
        {
            if (mnuEditTab.Checked)
            {
                mnuEditTab.Checked = false;
            }
            else
            {
                mnuEditTab.Checked = true;
            }
            if (!mnuEditTab.Checked)
            {
                txtGridEdit.Visible = false;
                txtGridEdit.Text = "";
            }
        }
        /// <summary>
        /// CheckedChanged is raised for the button losing its check as well, so only the newly
        /// checked one is acted on. Its Tag, 0 to 2, becomes selectedHK and is shown one-based: Tag
        /// "1" gives "Heizkreis 2".
        /// </summary>
        private void rbHk_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb.Checked == true)
            {
                selectedHK = System.Convert.ToInt32(rb.Tag);
                tbpgHK.Text = "Heizkreis " + (selectedHK + 1).ToString();
                UpdateHKControls();
            }
        }

        /// <summary>
        /// The Tag picks the setting: 0 day offset, 1 night offset, 2 threshold. The offsets run
        /// from -10 to the TrackBar default maximum of 10. The threshold is sent only in threshold
        /// mode, so moving that slider in another mode changes nothing on the controller. Unlike
        /// the radio handlers, this method leaves the tab control enabled.
        /// </summary>
        private void trb_ValueChanged(object sender, System.EventArgs e)
        {
            TrackBar trackBar = sender as TrackBar;
            Brarador.Task aTask = null;
            switch (System.Convert.ToInt32(trackBar.Tag))
            {
                case 0: // Day offset changed
                    aTask = oekoTempCtrl.SetDayOffset(selectedHK, trackBar.Value);
                    break;
                case 1: // Night offset changed
                    aTask = oekoTempCtrl.SetNightOffset(selectedHK, trackBar.Value);
                    break;
                case 2: // Level changed
                    // only if level OnOff is set
                    if (rbOnOff_Level.Checked)
                    {
                        aTask = oekoTempCtrl.SetOnOffSetting(selectedHK, trackBar.Value);
                    }
                    break;
            }
            // aTask stays null for the threshold slider outside threshold mode, so no done handler
            // is attached.
            if (aTask != null)
            {
                aTask.OnDoneEvent += new EventHandler(ParamSendDone);
            }
        }
        /// <summary>
        /// The wait cursor stays until the next controller event resets it in
        /// oekoTempCtrl_OnOekoTempEvent.
        /// </summary>
        private void mnuReadParams_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            oekoTempCtrl.ReadParameter();
        }
        private void mnuSendParams_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            oekoTempCtrl.WriteParameter();
        }
        /// <summary>
        /// Swaps the start panel for the tab control. It sets the port before Start and stores the
        /// port in Settings row 0, so the constructor offers it on the next launch. It then starts
        /// the controller and reads the parameters; the table menu becomes usable only after that.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            pnlStart.Visible = false;
            pnlStart.Dock = DockStyle.None;
            tbctrlMain.Location = new Point(0, 0);
            tbctrlMain.Visible = true;
            #region Serielle Schnittstelle
            oekoTempCtrl.SerialPort.PortName = cbxComPort.Text;
            oekoTempCtrl.OekoTempDataSet.Tables["Settings"].Rows[0]["ComPort"] = cbxComPort.Text;
            #endregion Serielle Schnittstelle
            // SyncControl is set to this form before Start, so it is already in place when the
            // controller begins.
            oekoTempCtrl.SyncControl = this;
            oekoTempCtrl.Start();
            oekoTempCtrl.ReadParameter();
            mnuSelect.Enabled = true;
        }

        /// <summary>
        /// Maps the checked party button to 0 to 4. If none is checked, newValue stays -1 and
        /// nothing is sent. Otherwise the tab control stays disabled until ParamSendDone runs for
        /// this task or a controller event arrives.
        /// </summary>
        private void rbPartyClicked(object sender, System.EventArgs e)
        {
            int newValue = -1;

            if (rbParty_Off.Checked) // Aus
            {
                newValue = 0;
            }
            else if (rbParty_Day.Checked) // HK Tag
            {
                newValue = 1;
            }
            else if (rbParty_Night.Checked) // HK Nacht
            {
                newValue = 2;
            }
            else if (rbParty_DayWindow.Checked) // HK Auf Tag
            {
                newValue = 3;
            }
            else if (rbParty_NightWindow.Checked) // HK Auf Nacht
            {
                newValue = 4;
            }
            if (newValue >= 0)
            {
                Brarador.Task aTask = oekoTempCtrl.SetPartySetting(selectedHK, newValue);
                aTask.OnDoneEvent += new EventHandler(ParamSendDone);
                this.tbctrlMain.Enabled = false;
            }
        }
        /// <summary>
        /// Modes 0 to 3 come from the fixed buttons. Threshold mode sends the slider value itself,
        /// 4 to 30, so mode and threshold share one number: a slider at 18 sends 18.
        /// </summary>
        private void rbOnOffClicked(object sender, System.EventArgs e)
        {
            int newValue = -1;
            if (rbOnOff_Off.Checked) // Aus
            {
                newValue = 0;
            }
            else if (rbOnOff_AntiFreez.Checked) // Frostschutz
            {
                newValue = 1;
            }
            else if (rbOnOff_OverPlus.Checked) // Überschuß
            {
                newValue = 2;
            }
            else if (rbOnOff_AlwaysOn.Checked) // Immer an
            {
                newValue = 3;
            }
            else if (rbOnOff_Level.Checked) // Niedriger als Schwellwert (30C)
            {
                newValue = this.trbLevel.Value;
            }

            if (newValue >= 0)
            {
                Brarador.Task aTask = oekoTempCtrl.SetOnOffSetting(selectedHK, newValue);
                aTask.OnDoneEvent += new EventHandler(ParamSendDone);
                this.tbctrlMain.Enabled = false;
            }
        }
        /// <summary>
        /// Sends the check box state for the selected circuit and disables the tab control until
        /// the task completes.
        /// </summary>
        private void VacationOnOffClicked(object sender, System.EventArgs e)
        {
            Brarador.Task aTask = oekoTempCtrl.SetVacationSetting(selectedHK, cbVacOnOf.Checked);
            aTask.OnDoneEvent += new EventHandler(ParamSendDone);
            this.tbctrlMain.Enabled = false;
        }
        /// <summary>
        /// Done handler shared by every setting task; it only enables the tab control again.
        /// </summary>
        private void ParamSendDone(object sender, System.EventArgs e)
        {
            this.tbctrlMain.Enabled = true;
        }
        /// <summary>
        /// The Tag, 0 to 3, maps to Off, Error, Warning and Info. The logger is stopped before Off
        /// is set and started before any other level is set. ShutDown saves the level chosen here.
        /// </summary>
        private void OnDiagLevelClick(object sender, System.EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            int newDiagLevel = System.Convert.ToInt32(rb.Tag);
            switch (newDiagLevel)
            {
                case 0:
                    Brarador.FileDiagnoseRq.Instance.Stop();
                    Brarador.FileDiagnoseRq.Instance.VerboseLevel = Brarador.VerboseLevel.Off;
                    break;
                case 1:
                    Brarador.FileDiagnoseRq.Instance.Start();
                    Brarador.FileDiagnoseRq.Instance.VerboseLevel = Brarador.VerboseLevel.Error;
                    break;
                case 2:
                    Brarador.FileDiagnoseRq.Instance.Start();
                    Brarador.FileDiagnoseRq.Instance.VerboseLevel = Brarador.VerboseLevel.Warning;
                    break;
                case 3:
                    Brarador.FileDiagnoseRq.Instance.Start();
                    Brarador.FileDiagnoseRq.Instance.VerboseLevel = Brarador.VerboseLevel.Info;
                    break;
            }
        }
        /// <summary>
        /// Fills the page again after the form resizes. If the edit box is showing, it reruns the
        /// click logic so the box follows the moved cell bounds.
        /// </summary>
        private void ResizeDataGrid(object sender, System.EventArgs e)
        {
            this.dgOekoTemp.Dock = DockStyle.Fill;
            if (txtGridEdit.Visible)
            {
                dgOekoTemp_Click(this, null);
            }
        }

        private void cMnuTables_Popup(object sender, System.EventArgs e)
        {
        }
        #region Save-Load Params
        /// <summary>
        /// Writes only the Parameter table to the chosen XML file. DoEvents first lets pending
        /// messages run after the dialog closes, before the wait cursor is shown.
        /// </summary>
        private void mnuSaveParamFile_Click(object sender, System.EventArgs e)
        {
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                oekoTempCtrl.OekoTempDataSet.Tables["Parameter"].WriteXml(saveFileDialog.FileName);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

        }

        /// <summary>
        /// Clears the table before ReadXml, so the file's rows replace the old ones instead of
        /// being added to them. Loading changes only the local table; the send menu item writes the
        /// values to the controller.
        /// </summary>
        private void mnuLoadParamFile_Click(object sender, System.EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                oekoTempCtrl.OekoTempDataSet.Tables["Parameter"].Clear();
                oekoTempCtrl.OekoTempDataSet.Tables["Parameter"].ReadXml(openFileDialog.FileName);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

        }
        #endregion Save-Load Params

        /// <summary>
        /// Recurses into the children first and then sets this control, keeping each control's
        /// style but always using Tahoma. An exception is written to debug output and ignored, so
        /// that control keeps its old font while its already changed children keep the new size.
        /// </summary>
        private void SetFont(int size, Control aControl)
        {
            foreach (Control childControl in aControl.Controls)
            {
                SetFont(size, childControl);
            }
            try
            {
                aControl.Font = new Font("Tahoma", size, aControl.Font.Style);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// The buttons' Tags, "9" to "12", give the point size.
        /// </summary>
        private void ChangeFontSize(object sender, System.EventArgs e)
        {
            SetFont(Convert.ToInt32((sender as RadioButton).Tag), this);
        }

        /// <summary>
        /// Wired to CheckedChanged, so it also runs for buttons being unchecked and for checks set
        /// in UpdateHKControls. It reads which button is checked rather than using sender. The
        /// value goes into Parameter[138] locally, then a write task and a read task are queued,
        /// and the read task's done event enables the tab control again.
        /// </summary>
        private void rbBoilerClicked(object sender, System.EventArgs e)
        {
            int newValue = -1;

            if (rbKesselAus.Checked) // Aus
            {
                newValue = 0;
            }
            else if (rbKesselHK.Checked) // HK
            {
                newValue = 1;
            }
            else if (rbKesselWW.Checked) // WW
            {
                newValue = 2;
            }
            else if (rbKesselWWHK.Checked) // HK + WW
            {
                newValue = 3;
            }
            else if (rbKesselSperre.Checked) // Sperre
            {
                newValue = 4;
            }
            if (newValue >= 0)
            {
                this.oekoTempCtrl.Parameter[138] = newValue;

                // Werte senden
                Brarador.Task aTask = new Brarador.Task(Brarador.TaskType.WriteParameter);
                oekoTempCtrl.AddTask(aTask);
                // Werte wieder Holen, wenn als Task der oben erstellt wurde, erledigt ist.
                aTask = new Brarador.Task(Brarador.TaskType.ReadParameter);
                aTask.OnDoneEvent += new EventHandler(ParamSendDone);
                oekoTempCtrl.AddTask(aTask);

                this.tbctrlMain.Enabled = false;
            }
        }
        #endregion Event Handlers
    }
}
