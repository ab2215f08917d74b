using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using D03;

namespace D03
{
	public partial class FormMain300 : System.Windows.Forms.Form
	{

        #region "窗体设计器生成的代码" 

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain300));
            this.label61 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.m_cmb_PGain_Cal = new System.Windows.Forms.ComboBox();
            this.m_button_AutoGainP = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.m_Edit_OutMax = new System.Windows.Forms.TextBox();
            this.m_label_Unit = new System.Windows.Forms.Label();
            this.m_Edit_OutMed = new System.Windows.Forms.TextBox();
            this.m_Edit_OutHigh = new System.Windows.Forms.TextBox();
            this.m_Edit_OutMin = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_cmb_OutputMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_cmb_CalMode = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.GroupBox groupBox7 = new System.Windows.Forms.GroupBox();
            this.m_tabPage_Calibration = new System.Windows.Forms.TabPage();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.m_Edit_OWIState_Cal = new System.Windows.Forms.TextBox();
            this.m_button_OWIACT_Cal = new System.Windows.Forms.Button();
            this.m_button_VDDRaise = new System.Windows.Forms.Button();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label64 = new System.Windows.Forms.Label();
            this.m_button_ComputeCalPara = new System.Windows.Forms.Button();
            this.m_button_WriteCalPara = new System.Windows.Forms.Button();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.m_button_SetPT = new System.Windows.Forms.Button();
            this.label63 = new System.Windows.Forms.Label();
            this.m_checkBox_AutoThres = new System.Windows.Forms.CheckBox();
            this.m_button_PreCal = new System.Windows.Forms.Button();
            this.m_button_SaveField = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_cmb_SysNum = new System.Windows.Forms.ComboBox();
            this.m_button_ConnectModule = new System.Windows.Forms.Button();
            this.m_listView_main = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.m_MenuStrip_LookOut = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_MenuItem_LookOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label62 = new System.Windows.Forms.Label();
            this.m_radio_T4Enable = new System.Windows.Forms.RadioButton();
            this.m_radio_T3Enable = new System.Windows.Forms.RadioButton();
            this.m_radio_T2Enable = new System.Windows.Forms.RadioButton();
            this.m_radio_T1Enable = new System.Windows.Forms.RadioButton();
            this.m_button_SamT1P1 = new System.Windows.Forms.Button();
            this.m_button_SamT2P1 = new System.Windows.Forms.Button();
            this.m_button_SamT3P1 = new System.Windows.Forms.Button();
            this.m_button_SamT4P1 = new System.Windows.Forms.Button();
            this.m_button_SamT1P4 = new System.Windows.Forms.Button();
            this.m_button_SamT2P4 = new System.Windows.Forms.Button();
            this.m_button_SamT3P4 = new System.Windows.Forms.Button();
            this.m_button_SamT4P4 = new System.Windows.Forms.Button();
            this.m_button_SamT1P2 = new System.Windows.Forms.Button();
            this.m_button_SamT2P2 = new System.Windows.Forms.Button();
            this.m_button_SamT3P2 = new System.Windows.Forms.Button();
            this.m_button_SamT4P2 = new System.Windows.Forms.Button();
            this.m_button_SamT3P3 = new System.Windows.Forms.Button();
            this.m_button_SamT4P3 = new System.Windows.Forms.Button();
            this.m_button_SamT2P3 = new System.Windows.Forms.Button();
            this.m_button_SamT1P3 = new System.Windows.Forms.Button();
            this.label48 = new System.Windows.Forms.Label();
            this.m_progressBar_Main = new System.Windows.Forms.ProgressBar();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.m_Edit_MainCalCom = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SaveCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_OpenCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_ResetFacCfg = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menu_SetCom = new System.Windows.Forms.ToolStripMenuItem();
            this.m_Menu_MainBoard = new System.Windows.Forms.ToolStripMenuItem();
            this.m_Menu_DACRef = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tabControl_PGA300 = new System.Windows.Forms.TabControl();
            this.m_tabPage_Config = new System.Windows.Forms.TabPage();
            this.m_button_OWIACT = new System.Windows.Forms.Button();
            this.m_Edit_OWIState = new System.Windows.Forms.TextBox();
            this.label60 = new System.Windows.Forms.Label();
            this.m_button_ReadSet = new System.Windows.Forms.Button();
            this.m_button_ReadAll = new System.Windows.Forms.Button();
            this.m_button_WriteAll = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_button_CfgRtoW = new System.Windows.Forms.Button();
            this.m_cmb_TempSig_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_GateCon_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_SupplyI_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_TempCh_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_TConvs_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_TGain_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_PConvs_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_PGain_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_SupllyV_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_PullUp_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_DACCap_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_CurrOut_R = new System.Windows.Forms.ComboBox();
            this.m_cmb_DACGain_R = new System.Windows.Forms.ComboBox();
            this.m_Cmb_DACOutMode_R = new System.Windows.Forms.ComboBox();
            this.m_button_ReadCfg = new System.Windows.Forms.Button();
            this.m_button_WriteCfg = new System.Windows.Forms.Button();
            this.m_cmb_TempSig_W = new System.Windows.Forms.ComboBox();
            this.label40 = new System.Windows.Forms.Label();
            this.m_cmb_GateCon_W = new System.Windows.Forms.ComboBox();
            this.label39 = new System.Windows.Forms.Label();
            this.m_cmb_SupplyI_W = new System.Windows.Forms.ComboBox();
            this.label38 = new System.Windows.Forms.Label();
            this.m_cmb_TempCh_W = new System.Windows.Forms.ComboBox();
            this.label37 = new System.Windows.Forms.Label();
            this.m_cmb_TConvs_W = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.m_cmb_TGain_W = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.m_cmb_PConvs_W = new System.Windows.Forms.ComboBox();
            this.label34 = new System.Windows.Forms.Label();
            this.m_cmb_PGain_W = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.m_cmb_SupllyV_W = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.m_cmb_PullUp_W = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.m_cmb_DACCap_W = new System.Windows.Forms.ComboBox();
            this.label29 = new System.Windows.Forms.Label();
            this.m_cmb_CurrOut_W = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.m_cmb_DACGain_W = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.m_Cmb_DACOutMode_W = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.m_Edit_AddrMainCal = new System.Windows.Forms.TextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.m_button_EEPRtoW = new System.Windows.Forms.Button();
            this.m_button_ReadCalPara = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.m_Edit_PgainCal_R = new System.Windows.Forms.TextBox();
            this.m_Edit_PgainCal_W = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.m_Edit_POfsetCal_R = new System.Windows.Forms.TextBox();
            this.m_Edit_POfsetCal_W = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.m_Edit_TOfsetCal_R = new System.Windows.Forms.TextBox();
            this.m_Edit_TOfsetCal_W = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.m_Edit_m3_R = new System.Windows.Forms.TextBox();
            this.m_Edit_m3_W = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.m_Edit_m2_R = new System.Windows.Forms.TextBox();
            this.m_Edit_m2_W = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.m_Edit_m1_R = new System.Windows.Forms.TextBox();
            this.m_Edit_m1_W = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.m_Edit_m0_R = new System.Windows.Forms.TextBox();
            this.m_Edit_m0_W = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.m_Edit_n3_R = new System.Windows.Forms.TextBox();
            this.m_Edit_n3_W = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.m_Edit_n2_R = new System.Windows.Forms.TextBox();
            this.m_Edit_n2_W = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.m_Edit_n1_R = new System.Windows.Forms.TextBox();
            this.m_Edit_n1_W = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.m_Edit_n0_R = new System.Windows.Forms.TextBox();
            this.m_Edit_n0_W = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.m_Edit_TgainCal_R = new System.Windows.Forms.TextBox();
            this.m_Edit_TgainCal_W = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.m_Edit_g3_R = new System.Windows.Forms.TextBox();
            this.m_Edit_g3_W = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.m_Edit_g2_R = new System.Windows.Forms.TextBox();
            this.m_Edit_g2_W = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.m_Edit_g1_R = new System.Windows.Forms.TextBox();
            this.m_Edit_g1_W = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.m_Edit_g0_R = new System.Windows.Forms.TextBox();
            this.m_Edit_g0_W = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.m_Edit_h3_R = new System.Windows.Forms.TextBox();
            this.m_Edit_h3_W = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.m_Edit_h2_R = new System.Windows.Forms.TextBox();
            this.m_Edit_h2_W = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.m_Edit_h1_R = new System.Windows.Forms.TextBox();
            this.m_Edit_h1_W = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.m_Edit_h0_R = new System.Windows.Forms.TextBox();
            this.m_Edit_h0_W = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.m_label_Unit_Clampmin = new System.Windows.Forms.Label();
            this.m_label_Unit_Clampmax = new System.Windows.Forms.Label();
            this.m_label_Unit_Nommin = new System.Windows.Forms.Label();
            this.m_label_Unit_Nommax = new System.Windows.Forms.Label();
            this.m_Edit_Error2_R = new System.Windows.Forms.TextBox();
            this.m_Edit_Error2_W = new System.Windows.Forms.TextBox();
            this.m_Edit_VClampMin_R = new System.Windows.Forms.TextBox();
            this.m_Edit_NomPressMin_W = new System.Windows.Forms.TextBox();
            this.m_Edit_VClampMin_W = new System.Windows.Forms.TextBox();
            this.label58 = new System.Windows.Forms.Label();
            this.m_Edit_Error1_R = new System.Windows.Forms.TextBox();
            this.m_Edit_Error1_W = new System.Windows.Forms.TextBox();
            this.label57 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.m_Edit_DiagStatus_W = new System.Windows.Forms.TextBox();
            this.m_Edit_DiagStatus_R = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.m_Edit_VClampMax_W = new System.Windows.Forms.TextBox();
            this.m_Edit_VClampMax_R = new System.Windows.Forms.TextBox();
            this.m_Edit_AFEDiagMask_R = new System.Windows.Forms.TextBox();
            this.m_Edit_EEPLock_W = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.m_Edit_NomPressMax_R = new System.Windows.Forms.TextBox();
            this.m_Edit_NomPressMax_W = new System.Windows.Forms.TextBox();
            this.label54 = new System.Windows.Forms.Label();
            this.m_Edit_AFEDiagMask_W = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.m_Edit_NomPressMin_R = new System.Windows.Forms.TextBox();
            this.m_Edit_AFEDiagCfg_R = new System.Windows.Forms.TextBox();
            this.m_Edit_EEPLock_R = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.m_Edit_AFEDiagCfg_W = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.m_cmb_Filt_StopFreq = new System.Windows.Forms.ComboBox();
            this.label47 = new System.Windows.Forms.Label();
            this.m_Edit_B2_R = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.m_Edit_A2_W = new System.Windows.Forms.TextBox();
            this.m_Edit_A2_R = new System.Windows.Forms.TextBox();
            this.m_Edit_B2_W = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.m_Edit_B1_R = new System.Windows.Forms.TextBox();
            this.m_Edit_B0_R = new System.Windows.Forms.TextBox();
            this.m_Edit_B1_W = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.m_Edit_A0_W = new System.Windows.Forms.TextBox();
            this.m_Edit_A0_R = new System.Windows.Forms.TextBox();
            this.m_Edit_B0_W = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.m_Edit_A1_W = new System.Windows.Forms.TextBox();
            this.m_Edit_A1_R = new System.Windows.Forms.TextBox();
            this.m_button_WrieCalPara = new System.Windows.Forms.Button();
            this.m_tabPage_Calibration.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox8.SuspendLayout();
            groupBox7.SuspendLayout();
            this.m_MenuStrip_LookOut.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.MainMenu.SuspendLayout();
            this.m_tabControl_PGA300.SuspendLayout();
            this.m_tabPage_Config.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.ForeColor = System.Drawing.Color.Blue;
            this.label61.Location = new System.Drawing.Point(2, 0);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(113, 12);
            this.label61.TabIndex = 74;
            this.label61.Text = "第二步（参数设置）";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(14, 99);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(83, 12);
            this.label59.TabIndex = 73;
            this.label59.Text = "放大倍数（P）";
            // 
            // m_cmb_PGain_Cal
            // 
            this.m_cmb_PGain_Cal.FormattingEnabled = true;
            this.m_cmb_PGain_Cal.Items.AddRange(new object[] {
            "5.00",
            "5.48",
            "5.97",
            "6.56",
            "7.02",
            "8.00",
            "9.09",
            "10.00",
            "10.53",
            "11.11",
            "12.50",
            "13.33",
            "14.29",
            "16.00",
            "17.39",
            "18.18",
            "19.05",
            "20.00",
            "22.22",
            "25.00",
            "30.77",
            "36.36",
            "40.00",
            "44.44",
            "50.00",
            "57.14",
            "66.67",
            "80.00",
            "100.00",
            "133.33",
            "200.00",
            "400.00"});
            this.m_cmb_PGain_Cal.Location = new System.Drawing.Point(103, 94);
            this.m_cmb_PGain_Cal.Name = "m_cmb_PGain_Cal";
            this.m_cmb_PGain_Cal.Size = new System.Drawing.Size(92, 20);
            this.m_cmb_PGain_Cal.TabIndex = 72;
            this.m_cmb_PGain_Cal.SelectedIndexChanged += new System.EventHandler(this.m_cmb_PGain_Cal_SelectedIndexChanged);
            // 
            // m_button_AutoGainP
            // 
            this.m_button_AutoGainP.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_button_AutoGainP.Location = new System.Drawing.Point(213, 94);
            this.m_button_AutoGainP.Name = "m_button_AutoGainP";
            this.m_button_AutoGainP.Size = new System.Drawing.Size(66, 23);
            this.m_button_AutoGainP.TabIndex = 69;
            this.m_button_AutoGainP.Text = "自动测算";
            this.m_button_AutoGainP.UseVisualStyleBackColor = true;
            this.m_button_AutoGainP.Click += new System.EventHandler(this.m_button_AutoGainP_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 67;
            this.label5.Text = "理想输出";
            // 
            // m_Edit_OutMax
            // 
            this.m_Edit_OutMax.Location = new System.Drawing.Point(281, 57);
            this.m_Edit_OutMax.Name = "m_Edit_OutMax";
            this.m_Edit_OutMax.Size = new System.Drawing.Size(50, 21);
            this.m_Edit_OutMax.TabIndex = 66;
            this.m_Edit_OutMax.Text = "0";
            // 
            // m_label_Unit
            // 
            this.m_label_Unit.AutoSize = true;
            this.m_label_Unit.Location = new System.Drawing.Point(339, 60);
            this.m_label_Unit.Name = "m_label_Unit";
            this.m_label_Unit.Size = new System.Drawing.Size(11, 12);
            this.m_label_Unit.TabIndex = 65;
            this.m_label_Unit.Text = "V";
            // 
            // m_Edit_OutMed
            // 
            this.m_Edit_OutMed.Location = new System.Drawing.Point(143, 57);
            this.m_Edit_OutMed.Name = "m_Edit_OutMed";
            this.m_Edit_OutMed.Size = new System.Drawing.Size(50, 21);
            this.m_Edit_OutMed.TabIndex = 64;
            this.m_Edit_OutMed.Text = "0";
            // 
            // m_Edit_OutHigh
            // 
            this.m_Edit_OutHigh.Location = new System.Drawing.Point(211, 57);
            this.m_Edit_OutHigh.Name = "m_Edit_OutHigh";
            this.m_Edit_OutHigh.Size = new System.Drawing.Size(50, 21);
            this.m_Edit_OutHigh.TabIndex = 63;
            this.m_Edit_OutHigh.Text = "0";
            // 
            // m_Edit_OutMin
            // 
            this.m_Edit_OutMin.Location = new System.Drawing.Point(73, 57);
            this.m_Edit_OutMin.Name = "m_Edit_OutMin";
            this.m_Edit_OutMin.Size = new System.Drawing.Size(50, 21);
            this.m_Edit_OutMin.TabIndex = 62;
            this.m_Edit_OutMin.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(211, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 61;
            this.label4.Text = "输  出";
            // 
            // m_cmb_OutputMode
            // 
            this.m_cmb_OutputMode.FormattingEnabled = true;
            this.m_cmb_OutputMode.Items.AddRange(new object[] {
            "电流",
            "绝对电压",
            "比例电压"});
            this.m_cmb_OutputMode.Location = new System.Drawing.Point(263, 23);
            this.m_cmb_OutputMode.Name = "m_cmb_OutputMode";
            this.m_cmb_OutputMode.Size = new System.Drawing.Size(71, 20);
            this.m_cmb_OutputMode.TabIndex = 59;
            this.m_cmb_OutputMode.SelectedIndexChanged += new System.EventHandler(this.m_cmb_OutputMode_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 53;
            this.label1.Text = "校准模式";
            // 
            // m_cmb_CalMode
            // 
            this.m_cmb_CalMode.FormattingEnabled = true;
            this.m_cmb_CalMode.Items.AddRange(new object[] {
            "2P-1T",
            "3P-1T",
            "4P-1T",
            "2P-2T",
            "3P-3T",
            "4P-4T"});
            this.m_cmb_CalMode.Location = new System.Drawing.Point(73, 23);
            this.m_cmb_CalMode.Name = "m_cmb_CalMode";
            this.m_cmb_CalMode.Size = new System.Drawing.Size(78, 20);
            this.m_cmb_CalMode.TabIndex = 52;
            this.m_cmb_CalMode.SelectedIndexChanged += new System.EventHandler(this.m_cmb_CalMode_SelectedIndexChanged);
            // 
            // groupBox7
            // 
            groupBox7.BackColor = System.Drawing.Color.Transparent;
            groupBox7.Controls.Add(this.label61);
            groupBox7.Controls.Add(this.label59);
            groupBox7.Controls.Add(this.m_cmb_PGain_Cal);
            groupBox7.Controls.Add(this.m_button_AutoGainP);
            groupBox7.Controls.Add(this.label5);
            groupBox7.Controls.Add(this.m_Edit_OutMax);
            groupBox7.Controls.Add(this.m_label_Unit);
            groupBox7.Controls.Add(this.m_Edit_OutMed);
            groupBox7.Controls.Add(this.m_Edit_OutHigh);
            groupBox7.Controls.Add(this.m_Edit_OutMin);
            groupBox7.Controls.Add(this.label4);
            groupBox7.Controls.Add(this.m_cmb_OutputMode);
            groupBox7.Controls.Add(this.label1);
            groupBox7.Controls.Add(this.m_cmb_CalMode);
            groupBox7.Location = new System.Drawing.Point(969, 6);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new System.Drawing.Size(357, 138);
            groupBox7.TabIndex = 75;
            groupBox7.TabStop = false;
            // 
            // m_tabPage_Calibration
            // 
            this.m_tabPage_Calibration.Controls.Add(this.groupBox10);
            this.m_tabPage_Calibration.Controls.Add(this.groupBox9);
            this.m_tabPage_Calibration.Controls.Add(this.groupBox8);
            this.m_tabPage_Calibration.Controls.Add(groupBox7);
            this.m_tabPage_Calibration.Controls.Add(this.m_button_SaveField);
            this.m_tabPage_Calibration.Controls.Add(this.label3);
            this.m_tabPage_Calibration.Controls.Add(this.label2);
            this.m_tabPage_Calibration.Controls.Add(this.m_cmb_SysNum);
            this.m_tabPage_Calibration.Controls.Add(this.m_button_ConnectModule);
            this.m_tabPage_Calibration.Controls.Add(this.m_listView_main);
            this.m_tabPage_Calibration.Controls.Add(this.groupBox1);
            this.m_tabPage_Calibration.Location = new System.Drawing.Point(4, 22);
            this.m_tabPage_Calibration.Name = "m_tabPage_Calibration";
            this.m_tabPage_Calibration.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPage_Calibration.Size = new System.Drawing.Size(1333, 611);
            this.m_tabPage_Calibration.TabIndex = 1;
            this.m_tabPage_Calibration.Text = "校准";
            this.m_tabPage_Calibration.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.m_Edit_OWIState_Cal);
            this.groupBox10.Controls.Add(this.m_button_OWIACT_Cal);
            this.groupBox10.Controls.Add(this.m_button_VDDRaise);
            this.groupBox10.Location = new System.Drawing.Point(508, 15);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(439, 54);
            this.groupBox10.TabIndex = 79;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "功能控制";
            // 
            // m_Edit_OWIState_Cal
            // 
            this.m_Edit_OWIState_Cal.ForeColor = System.Drawing.Color.Yellow;
            this.m_Edit_OWIState_Cal.Location = new System.Drawing.Point(26, 19);
            this.m_Edit_OWIState_Cal.Name = "m_Edit_OWIState_Cal";
            this.m_Edit_OWIState_Cal.Size = new System.Drawing.Size(127, 21);
            this.m_Edit_OWIState_Cal.TabIndex = 80;
            // 
            // m_button_OWIACT_Cal
            // 
            this.m_button_OWIACT_Cal.Location = new System.Drawing.Point(200, 14);
            this.m_button_OWIACT_Cal.Name = "m_button_OWIACT_Cal";
            this.m_button_OWIACT_Cal.Size = new System.Drawing.Size(92, 30);
            this.m_button_OWIACT_Cal.TabIndex = 79;
            this.m_button_OWIACT_Cal.Text = "测量模式";
            this.m_button_OWIACT_Cal.UseVisualStyleBackColor = true;
            this.m_button_OWIACT_Cal.Click += new System.EventHandler(this.m_button_OWIACT_Cal_Click);
            // 
            // m_button_VDDRaise
            // 
            this.m_button_VDDRaise.Location = new System.Drawing.Point(319, 16);
            this.m_button_VDDRaise.Name = "m_button_VDDRaise";
            this.m_button_VDDRaise.Size = new System.Drawing.Size(92, 30);
            this.m_button_VDDRaise.TabIndex = 78;
            this.m_button_VDDRaise.Text = "打开15V电源";
            this.m_button_VDDRaise.UseVisualStyleBackColor = true;
            this.m_button_VDDRaise.Click += new System.EventHandler(this.m_button_VDDRaise_Click);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label64);
            this.groupBox9.Controls.Add(this.m_button_ComputeCalPara);
            this.groupBox9.Controls.Add(this.m_button_WriteCalPara);
            this.groupBox9.Location = new System.Drawing.Point(969, 524);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(347, 74);
            this.groupBox9.TabIndex = 77;
            this.groupBox9.TabStop = false;
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.ForeColor = System.Drawing.Color.Blue;
            this.label64.Location = new System.Drawing.Point(2, 5);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(149, 12);
            this.label64.TabIndex = 76;
            this.label64.Text = "第五步（计算及写入参数）";
            // 
            // m_button_ComputeCalPara
            // 
            this.m_button_ComputeCalPara.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_button_ComputeCalPara.Location = new System.Drawing.Point(46, 24);
            this.m_button_ComputeCalPara.Name = "m_button_ComputeCalPara";
            this.m_button_ComputeCalPara.Size = new System.Drawing.Size(105, 40);
            this.m_button_ComputeCalPara.TabIndex = 9;
            this.m_button_ComputeCalPara.Text = "计算校准参数";
            this.m_button_ComputeCalPara.UseVisualStyleBackColor = true;
            this.m_button_ComputeCalPara.Click += new System.EventHandler(this.m_button_ComputeCalPara_Click);
            // 
            // m_button_WriteCalPara
            // 
            this.m_button_WriteCalPara.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_button_WriteCalPara.Location = new System.Drawing.Point(205, 24);
            this.m_button_WriteCalPara.Name = "m_button_WriteCalPara";
            this.m_button_WriteCalPara.Size = new System.Drawing.Size(105, 40);
            this.m_button_WriteCalPara.TabIndex = 70;
            this.m_button_WriteCalPara.Text = "写入校准参数";
            this.m_button_WriteCalPara.UseVisualStyleBackColor = true;
            this.m_button_WriteCalPara.Click += new System.EventHandler(this.m_button_WriteCalPara_Click);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.m_button_SetPT);
            this.groupBox8.Controls.Add(this.label63);
            this.groupBox8.Controls.Add(this.m_checkBox_AutoThres);
            this.groupBox8.Controls.Add(this.m_button_PreCal);
            this.groupBox8.Location = new System.Drawing.Point(970, 150);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(354, 57);
            this.groupBox8.TabIndex = 76;
            this.groupBox8.TabStop = false;
            // 
            // m_button_SetPT
            // 
            this.m_button_SetPT.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_button_SetPT.Location = new System.Drawing.Point(251, 20);
            this.m_button_SetPT.Name = "m_button_SetPT";
            this.m_button_SetPT.Size = new System.Drawing.Size(72, 25);
            this.m_button_SetPT.TabIndex = 77;
            this.m_button_SetPT.Text = "P&&T设置";
            this.m_button_SetPT.UseVisualStyleBackColor = true;
            this.m_button_SetPT.Click += new System.EventHandler(this.m_button_SetPT_Click);
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.ForeColor = System.Drawing.Color.Blue;
            this.label63.Location = new System.Drawing.Point(7, 0);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(113, 12);
            this.label63.TabIndex = 76;
            this.label63.Text = "第三步（准备校准）";
            // 
            // m_checkBox_AutoThres
            // 
            this.m_checkBox_AutoThres.AutoSize = true;
            this.m_checkBox_AutoThres.Location = new System.Drawing.Point(18, 25);
            this.m_checkBox_AutoThres.Name = "m_checkBox_AutoThres";
            this.m_checkBox_AutoThres.Size = new System.Drawing.Size(120, 16);
            this.m_checkBox_AutoThres.TabIndex = 74;
            this.m_checkBox_AutoThres.Text = "输出门限（Auto）";
            this.m_checkBox_AutoThres.UseVisualStyleBackColor = true;
            // 
            // m_button_PreCal
            // 
            this.m_button_PreCal.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_button_PreCal.Location = new System.Drawing.Point(142, 20);
            this.m_button_PreCal.Name = "m_button_PreCal";
            this.m_button_PreCal.Size = new System.Drawing.Size(72, 25);
            this.m_button_PreCal.TabIndex = 68;
            this.m_button_PreCal.Text = "采样准备";
            this.m_button_PreCal.UseVisualStyleBackColor = true;
            this.m_button_PreCal.Click += new System.EventHandler(this.m_button_PreCal_Click);
            // 
            // m_button_SaveField
            // 
            this.m_button_SaveField.Location = new System.Drawing.Point(329, 20);
            this.m_button_SaveField.Name = "m_button_SaveField";
            this.m_button_SaveField.Size = new System.Drawing.Size(93, 36);
            this.m_button_SaveField.TabIndex = 71;
            this.m_button_SaveField.Text = "保存现场数据";
            this.m_button_SaveField.UseVisualStyleBackColor = true;
            this.m_button_SaveField.Click += new System.EventHandler(this.m_button_SaveField_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(157, 31);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 58;
            this.label3.Text = "路";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 57;
            this.label2.Text = "系统数量";
            // 
            // m_cmb_SysNum
            // 
            this.m_cmb_SysNum.FormattingEnabled = true;
            this.m_cmb_SysNum.Items.AddRange(new object[] {
            "1",
            "8",
            "16",
            "32",
            "64"});
            this.m_cmb_SysNum.Location = new System.Drawing.Point(74, 28);
            this.m_cmb_SysNum.Name = "m_cmb_SysNum";
            this.m_cmb_SysNum.Size = new System.Drawing.Size(77, 20);
            this.m_cmb_SysNum.TabIndex = 56;
            this.m_cmb_SysNum.SelectedIndexChanged += new System.EventHandler(this.m_cmb_SysNum_SelectedIndexChanged);
            // 
            // m_button_ConnectModule
            // 
            this.m_button_ConnectModule.Location = new System.Drawing.Point(204, 19);
            this.m_button_ConnectModule.Name = "m_button_ConnectModule";
            this.m_button_ConnectModule.Size = new System.Drawing.Size(93, 36);
            this.m_button_ConnectModule.TabIndex = 55;
            this.m_button_ConnectModule.Text = "连接模块";
            this.m_button_ConnectModule.UseVisualStyleBackColor = true;
            this.m_button_ConnectModule.Click += new System.EventHandler(this.m_button_ConnectModule_Click);
            // 
            // m_listView_main
            // 
            this.m_listView_main.CheckBoxes = true;
            this.m_listView_main.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11});
            this.m_listView_main.ContextMenuStrip = this.m_MenuStrip_LookOut;
            this.m_listView_main.FullRowSelect = true;
            this.m_listView_main.GridLines = true;
            this.m_listView_main.Location = new System.Drawing.Point(6, 83);
            this.m_listView_main.Name = "m_listView_main";
            this.m_listView_main.Size = new System.Drawing.Size(941, 522);
            this.m_listView_main.TabIndex = 8;
            this.m_listView_main.UseCompatibleStateImageBehavior = false;
            this.m_listView_main.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "地址";
            this.columnHeader1.Width = 42;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "传感器编号";
            this.columnHeader2.Width = 72;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "输出类型";
            this.columnHeader3.Width = 63;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "理想输出（P1,P2,P3,P4)";
            this.columnHeader4.Width = 144;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "测量输出(P1,P2,P3,P4)";
            this.columnHeader5.Width = 193;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "DAC输出(P1,P2,P3,P4)";
            this.columnHeader6.Width = 205;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "PADC输出(P1,P2,P3,P4)";
            this.columnHeader7.Width = 187;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "TADC输出(T1,T2,T3,T4)";
            this.columnHeader8.Width = 120;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "校准类型";
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "校准参数";
            this.columnHeader10.Width = 200;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "校准时间";
            // 
            // m_MenuStrip_LookOut
            // 
            this.m_MenuStrip_LookOut.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_MenuItem_LookOutput});
            this.m_MenuStrip_LookOut.Name = "m_MenuStrip_LookOut";
            this.m_MenuStrip_LookOut.Size = new System.Drawing.Size(101, 26);
            // 
            // m_MenuItem_LookOutput
            // 
            this.m_MenuItem_LookOutput.Name = "m_MenuItem_LookOutput";
            this.m_MenuItem_LookOutput.Size = new System.Drawing.Size(100, 22);
            this.m_MenuItem_LookOutput.Text = "查看";
            this.m_MenuItem_LookOutput.Click += new System.EventHandler(this.m_MenuItem_LookOutput_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBox1.BackgroundImage = global::D03.Properties.Resources.axisback;
            this.groupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox1.Controls.Add(this.label62);
            this.groupBox1.Controls.Add(this.m_radio_T4Enable);
            this.groupBox1.Controls.Add(this.m_radio_T3Enable);
            this.groupBox1.Controls.Add(this.m_radio_T2Enable);
            this.groupBox1.Controls.Add(this.m_radio_T1Enable);
            this.groupBox1.Controls.Add(this.m_button_SamT1P1);
            this.groupBox1.Controls.Add(this.m_button_SamT2P1);
            this.groupBox1.Controls.Add(this.m_button_SamT3P1);
            this.groupBox1.Controls.Add(this.m_button_SamT4P1);
            this.groupBox1.Controls.Add(this.m_button_SamT1P4);
            this.groupBox1.Controls.Add(this.m_button_SamT2P4);
            this.groupBox1.Controls.Add(this.m_button_SamT3P4);
            this.groupBox1.Controls.Add(this.m_button_SamT4P4);
            this.groupBox1.Controls.Add(this.m_button_SamT1P2);
            this.groupBox1.Controls.Add(this.m_button_SamT2P2);
            this.groupBox1.Controls.Add(this.m_button_SamT3P2);
            this.groupBox1.Controls.Add(this.m_button_SamT4P2);
            this.groupBox1.Controls.Add(this.m_button_SamT3P3);
            this.groupBox1.Controls.Add(this.m_button_SamT4P3);
            this.groupBox1.Controls.Add(this.m_button_SamT2P3);
            this.groupBox1.Controls.Add(this.m_button_SamT1P3);
            this.groupBox1.Location = new System.Drawing.Point(968, 220);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.groupBox1.Size = new System.Drawing.Size(352, 292);
            this.groupBox1.TabIndex = 60;
            this.groupBox1.TabStop = false;
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.ForeColor = System.Drawing.Color.Blue;
            this.label62.Location = new System.Drawing.Point(17, 0);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(113, 12);
            this.label62.TabIndex = 75;
            this.label62.Text = "第四步（数据采样）";
            // 
            // m_radio_T4Enable
            // 
            this.m_radio_T4Enable.AutoSize = true;
            this.m_radio_T4Enable.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_radio_T4Enable.Location = new System.Drawing.Point(281, 260);
            this.m_radio_T4Enable.Name = "m_radio_T4Enable";
            this.m_radio_T4Enable.Size = new System.Drawing.Size(35, 16);
            this.m_radio_T4Enable.TabIndex = 58;
            this.m_radio_T4Enable.TabStop = true;
            this.m_radio_T4Enable.Text = "T4";
            this.m_radio_T4Enable.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_radio_T4Enable.UseVisualStyleBackColor = true;
            this.m_radio_T4Enable.Click += new System.EventHandler(this.m_radio_T4Enable_Click);
            // 
            // m_radio_T3Enable
            // 
            this.m_radio_T3Enable.AutoSize = true;
            this.m_radio_T3Enable.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_radio_T3Enable.Location = new System.Drawing.Point(210, 260);
            this.m_radio_T3Enable.Name = "m_radio_T3Enable";
            this.m_radio_T3Enable.Size = new System.Drawing.Size(35, 16);
            this.m_radio_T3Enable.TabIndex = 57;
            this.m_radio_T3Enable.TabStop = true;
            this.m_radio_T3Enable.Text = "T3";
            this.m_radio_T3Enable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_radio_T3Enable.UseVisualStyleBackColor = true;
            this.m_radio_T3Enable.Click += new System.EventHandler(this.m_radio_T3Enable_Click);
            // 
            // m_radio_T2Enable
            // 
            this.m_radio_T2Enable.AutoSize = true;
            this.m_radio_T2Enable.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_radio_T2Enable.Location = new System.Drawing.Point(127, 260);
            this.m_radio_T2Enable.Name = "m_radio_T2Enable";
            this.m_radio_T2Enable.Size = new System.Drawing.Size(35, 16);
            this.m_radio_T2Enable.TabIndex = 56;
            this.m_radio_T2Enable.TabStop = true;
            this.m_radio_T2Enable.Text = "T2";
            this.m_radio_T2Enable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_radio_T2Enable.UseVisualStyleBackColor = true;
            this.m_radio_T2Enable.Click += new System.EventHandler(this.m_radio_T2Enable_Click);
            // 
            // m_radio_T1Enable
            // 
            this.m_radio_T1Enable.AutoSize = true;
            this.m_radio_T1Enable.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_radio_T1Enable.Location = new System.Drawing.Point(33, 260);
            this.m_radio_T1Enable.Name = "m_radio_T1Enable";
            this.m_radio_T1Enable.Size = new System.Drawing.Size(35, 16);
            this.m_radio_T1Enable.TabIndex = 55;
            this.m_radio_T1Enable.TabStop = true;
            this.m_radio_T1Enable.Text = "T1";
            this.m_radio_T1Enable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_radio_T1Enable.UseVisualStyleBackColor = true;
            this.m_radio_T1Enable.Click += new System.EventHandler(this.m_radio_T1Enable_Click);
            // 
            // m_button_SamT1P1
            // 
            this.m_button_SamT1P1.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT1P1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT1P1.Location = new System.Drawing.Point(44, 218);
            this.m_button_SamT1P1.Name = "m_button_SamT1P1";
            this.m_button_SamT1P1.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT1P1.TabIndex = 37;
            this.m_button_SamT1P1.Text = "T1P1";
            this.m_button_SamT1P1.UseVisualStyleBackColor = true;
            this.m_button_SamT1P1.Click += new System.EventHandler(this.m_button_SamT1P1_Click);
            // 
            // m_button_SamT2P1
            // 
            this.m_button_SamT2P1.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT2P1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT2P1.Location = new System.Drawing.Point(127, 218);
            this.m_button_SamT2P1.Name = "m_button_SamT2P1";
            this.m_button_SamT2P1.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT2P1.TabIndex = 39;
            this.m_button_SamT2P1.Text = "T2P1";
            this.m_button_SamT2P1.UseVisualStyleBackColor = true;
            this.m_button_SamT2P1.Click += new System.EventHandler(this.m_button_SamT2P1_Click);
            // 
            // m_button_SamT3P1
            // 
            this.m_button_SamT3P1.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT3P1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT3P1.Location = new System.Drawing.Point(210, 218);
            this.m_button_SamT3P1.Name = "m_button_SamT3P1";
            this.m_button_SamT3P1.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT3P1.TabIndex = 46;
            this.m_button_SamT3P1.Text = "T3P1";
            this.m_button_SamT3P1.UseVisualStyleBackColor = true;
            this.m_button_SamT3P1.Click += new System.EventHandler(this.m_button_SamT3P1_Click);
            // 
            // m_button_SamT4P1
            // 
            this.m_button_SamT4P1.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT4P1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT4P1.Location = new System.Drawing.Point(281, 218);
            this.m_button_SamT4P1.Name = "m_button_SamT4P1";
            this.m_button_SamT4P1.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT4P1.TabIndex = 50;
            this.m_button_SamT4P1.Text = "T4P1";
            this.m_button_SamT4P1.UseVisualStyleBackColor = true;
            this.m_button_SamT4P1.Click += new System.EventHandler(this.m_button_SamT4P1_Click);
            // 
            // m_button_SamT1P4
            // 
            this.m_button_SamT1P4.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT1P4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT1P4.ForeColor = System.Drawing.Color.Black;
            this.m_button_SamT1P4.Location = new System.Drawing.Point(44, 28);
            this.m_button_SamT1P4.Name = "m_button_SamT1P4";
            this.m_button_SamT1P4.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT1P4.TabIndex = 38;
            this.m_button_SamT1P4.Text = "T1P4";
            this.m_button_SamT1P4.UseVisualStyleBackColor = true;
            this.m_button_SamT1P4.Click += new System.EventHandler(this.m_button_SamT1P4_Click);
            // 
            // m_button_SamT2P4
            // 
            this.m_button_SamT2P4.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT2P4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT2P4.Location = new System.Drawing.Point(127, 28);
            this.m_button_SamT2P4.Name = "m_button_SamT2P4";
            this.m_button_SamT2P4.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT2P4.TabIndex = 42;
            this.m_button_SamT2P4.Text = "T2P4";
            this.m_button_SamT2P4.UseVisualStyleBackColor = true;
            this.m_button_SamT2P4.Click += new System.EventHandler(this.m_button_SamT2P4_Click);
            // 
            // m_button_SamT3P4
            // 
            this.m_button_SamT3P4.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT3P4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT3P4.Location = new System.Drawing.Point(210, 28);
            this.m_button_SamT3P4.Name = "m_button_SamT3P4";
            this.m_button_SamT3P4.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT3P4.TabIndex = 43;
            this.m_button_SamT3P4.Text = "T3P4";
            this.m_button_SamT3P4.UseVisualStyleBackColor = true;
            this.m_button_SamT3P4.Click += new System.EventHandler(this.m_button_SamT3P4_Click);
            // 
            // m_button_SamT4P4
            // 
            this.m_button_SamT4P4.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT4P4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT4P4.Location = new System.Drawing.Point(281, 28);
            this.m_button_SamT4P4.Name = "m_button_SamT4P4";
            this.m_button_SamT4P4.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT4P4.TabIndex = 47;
            this.m_button_SamT4P4.Text = "T4P4";
            this.m_button_SamT4P4.UseVisualStyleBackColor = true;
            this.m_button_SamT4P4.Click += new System.EventHandler(this.m_button_SamT4P4_Click);
            // 
            // m_button_SamT1P2
            // 
            this.m_button_SamT1P2.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT1P2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT1P2.Location = new System.Drawing.Point(44, 151);
            this.m_button_SamT1P2.Name = "m_button_SamT1P2";
            this.m_button_SamT1P2.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT1P2.TabIndex = 36;
            this.m_button_SamT1P2.Text = "T1P2";
            this.m_button_SamT1P2.UseVisualStyleBackColor = true;
            this.m_button_SamT1P2.Click += new System.EventHandler(this.m_button_SamT1P2_Click);
            // 
            // m_button_SamT2P2
            // 
            this.m_button_SamT2P2.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT2P2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT2P2.Location = new System.Drawing.Point(127, 151);
            this.m_button_SamT2P2.Name = "m_button_SamT2P2";
            this.m_button_SamT2P2.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT2P2.TabIndex = 40;
            this.m_button_SamT2P2.Text = "T2P2";
            this.m_button_SamT2P2.UseVisualStyleBackColor = true;
            this.m_button_SamT2P2.Click += new System.EventHandler(this.m_button_SamT2P2_Click);
            // 
            // m_button_SamT3P2
            // 
            this.m_button_SamT3P2.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT3P2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT3P2.Location = new System.Drawing.Point(210, 151);
            this.m_button_SamT3P2.Name = "m_button_SamT3P2";
            this.m_button_SamT3P2.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT3P2.TabIndex = 45;
            this.m_button_SamT3P2.Text = "T3P2";
            this.m_button_SamT3P2.UseVisualStyleBackColor = true;
            this.m_button_SamT3P2.Click += new System.EventHandler(this.m_button_SamT3P2_Click);
            // 
            // m_button_SamT4P2
            // 
            this.m_button_SamT4P2.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT4P2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT4P2.Location = new System.Drawing.Point(281, 151);
            this.m_button_SamT4P2.Name = "m_button_SamT4P2";
            this.m_button_SamT4P2.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT4P2.TabIndex = 49;
            this.m_button_SamT4P2.Text = "T4P2";
            this.m_button_SamT4P2.UseVisualStyleBackColor = true;
            this.m_button_SamT4P2.Click += new System.EventHandler(this.m_button_SamT4P2_Click);
            // 
            // m_button_SamT3P3
            // 
            this.m_button_SamT3P3.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT3P3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT3P3.Location = new System.Drawing.Point(210, 82);
            this.m_button_SamT3P3.Name = "m_button_SamT3P3";
            this.m_button_SamT3P3.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT3P3.TabIndex = 44;
            this.m_button_SamT3P3.Text = "T3P3";
            this.m_button_SamT3P3.UseVisualStyleBackColor = true;
            this.m_button_SamT3P3.Click += new System.EventHandler(this.m_button_SamT3P3_Click);
            // 
            // m_button_SamT4P3
            // 
            this.m_button_SamT4P3.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT4P3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT4P3.Location = new System.Drawing.Point(281, 82);
            this.m_button_SamT4P3.Name = "m_button_SamT4P3";
            this.m_button_SamT4P3.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT4P3.TabIndex = 48;
            this.m_button_SamT4P3.Text = "T4P3";
            this.m_button_SamT4P3.UseVisualStyleBackColor = true;
            this.m_button_SamT4P3.Click += new System.EventHandler(this.m_button_SamT4P3_Click);
            // 
            // m_button_SamT2P3
            // 
            this.m_button_SamT2P3.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT2P3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT2P3.Location = new System.Drawing.Point(127, 82);
            this.m_button_SamT2P3.Name = "m_button_SamT2P3";
            this.m_button_SamT2P3.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT2P3.TabIndex = 41;
            this.m_button_SamT2P3.Text = "T2P3";
            this.m_button_SamT2P3.UseVisualStyleBackColor = true;
            this.m_button_SamT2P3.Click += new System.EventHandler(this.m_button_SamT2P3_Click);
            // 
            // m_button_SamT1P3
            // 
            this.m_button_SamT1P3.BackgroundImage = global::D03.Properties.Resources.sambuttonred;
            this.m_button_SamT1P3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_button_SamT1P3.Location = new System.Drawing.Point(44, 82);
            this.m_button_SamT1P3.Name = "m_button_SamT1P3";
            this.m_button_SamT1P3.Size = new System.Drawing.Size(44, 36);
            this.m_button_SamT1P3.TabIndex = 35;
            this.m_button_SamT1P3.Text = "T1P3";
            this.m_button_SamT1P3.UseVisualStyleBackColor = true;
            this.m_button_SamT1P3.Click += new System.EventHandler(this.m_button_SamT1P3_Click);
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label48.Location = new System.Drawing.Point(13, 676);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(47, 12);
            this.label48.TabIndex = 4;
            this.label48.Text = "进 程：";
            // 
            // m_progressBar_Main
            // 
            this.m_progressBar_Main.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_progressBar_Main.Location = new System.Drawing.Point(67, 676);
            this.m_progressBar_Main.Name = "m_progressBar_Main";
            this.m_progressBar_Main.Size = new System.Drawing.Size(1000, 10);
            this.m_progressBar_Main.TabIndex = 5;
            // 
            // m_Edit_MainCalCom
            // 
            this.m_Edit_MainCalCom.BackColor = System.Drawing.Color.Green;
            this.m_Edit_MainCalCom.Font = new System.Drawing.Font("黑体", 12F);
            this.m_Edit_MainCalCom.ForeColor = System.Drawing.Color.Yellow;
            this.m_Edit_MainCalCom.Location = new System.Drawing.Point(1146, 669);
            this.m_Edit_MainCalCom.Name = "m_Edit_MainCalCom";
            this.m_Edit_MainCalCom.ReadOnly = true;
            this.m_Edit_MainCalCom.Size = new System.Drawing.Size(200, 26);
            this.m_Edit_MainCalCom.TabIndex = 8;
            this.m_Edit_MainCalCom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::D03.Properties.Resources.Com;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(1093, 667);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(31, 30);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // MainMenu
            // 
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件ToolStripMenuItem,
            this.设置ToolStripMenuItem,
            this.帮助ToolStripMenuItem});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(1362, 25);
            this.MainMenu.TabIndex = 10;
            this.MainMenu.Text = "MainMenu";
            // 
            // 文件ToolStripMenuItem
            // 
            this.文件ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_SaveCfg,
            this.Menu_OpenCfg,
            this.Menu_ResetFacCfg,
            this.Menu_Exit});
            this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
            this.文件ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.文件ToolStripMenuItem.Text = "文件";
            // 
            // Menu_SaveCfg
            // 
            this.Menu_SaveCfg.Name = "Menu_SaveCfg";
            this.Menu_SaveCfg.Size = new System.Drawing.Size(148, 22);
            this.Menu_SaveCfg.Text = "保存配置";
            this.Menu_SaveCfg.Click += new System.EventHandler(this.Menu_SaveCfg_Click);
            // 
            // Menu_OpenCfg
            // 
            this.Menu_OpenCfg.Name = "Menu_OpenCfg";
            this.Menu_OpenCfg.Size = new System.Drawing.Size(148, 22);
            this.Menu_OpenCfg.Text = "载入配置";
            this.Menu_OpenCfg.Click += new System.EventHandler(this.Menu_OpenCfg_Click);
            // 
            // Menu_ResetFacCfg
            // 
            this.Menu_ResetFacCfg.Name = "Menu_ResetFacCfg";
            this.Menu_ResetFacCfg.Size = new System.Drawing.Size(148, 22);
            this.Menu_ResetFacCfg.Text = "恢复出厂设置";
            this.Menu_ResetFacCfg.Click += new System.EventHandler(this.Menu_ResetFacCfg_Click);
            // 
            // Menu_Exit
            // 
            this.Menu_Exit.Name = "Menu_Exit";
            this.Menu_Exit.Size = new System.Drawing.Size(148, 22);
            this.Menu_Exit.Text = "退出";
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menu_SetCom,
            this.m_Menu_MainBoard,
            this.m_Menu_DACRef});
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            this.设置ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.设置ToolStripMenuItem.Text = "设置";
            // 
            // m_menu_SetCom
            // 
            this.m_menu_SetCom.Name = "m_menu_SetCom";
            this.m_menu_SetCom.Size = new System.Drawing.Size(136, 22);
            this.m_menu_SetCom.Text = "串口设置";
            this.m_menu_SetCom.Click += new System.EventHandler(this.m_menu_SetCom_Click);
            // 
            // m_Menu_MainBoard
            // 
            this.m_Menu_MainBoard.Name = "m_Menu_MainBoard";
            this.m_Menu_MainBoard.Size = new System.Drawing.Size(136, 22);
            this.m_Menu_MainBoard.Text = "校准板设置";
            this.m_Menu_MainBoard.Click += new System.EventHandler(this.m_Menu_MainBoard_Click);
            // 
            // m_Menu_DACRef
            // 
            this.m_Menu_DACRef.Name = "m_Menu_DACRef";
            this.m_Menu_DACRef.Size = new System.Drawing.Size(136, 22);
            this.m_Menu_DACRef.Text = "DAC基准";
            this.m_Menu_DACRef.Click += new System.EventHandler(this.m_Menu_DACRef_Click);
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuAbout});
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            this.帮助ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.帮助ToolStripMenuItem.Text = "帮助";
            // 
            // MenuAbout
            // 
            this.MenuAbout.Name = "MenuAbout";
            this.MenuAbout.Size = new System.Drawing.Size(100, 22);
            this.MenuAbout.Text = "关于";
            this.MenuAbout.Click += new System.EventHandler(this.MenuAbout_Click);
            // 
            // m_tabControl_PGA300
            // 
            this.m_tabControl_PGA300.Controls.Add(this.m_tabPage_Config);
            this.m_tabControl_PGA300.Controls.Add(this.m_tabPage_Calibration);
            this.m_tabControl_PGA300.Location = new System.Drawing.Point(9, 28);
            this.m_tabControl_PGA300.Name = "m_tabControl_PGA300";
            this.m_tabControl_PGA300.SelectedIndex = 0;
            this.m_tabControl_PGA300.Size = new System.Drawing.Size(1341, 637);
            this.m_tabControl_PGA300.TabIndex = 2;
            // 
            // m_tabPage_Config
            // 
            this.m_tabPage_Config.Controls.Add(this.m_button_OWIACT);
            this.m_tabPage_Config.Controls.Add(this.m_Edit_OWIState);
            this.m_tabPage_Config.Controls.Add(this.label60);
            this.m_tabPage_Config.Controls.Add(this.m_button_ReadSet);
            this.m_tabPage_Config.Controls.Add(this.m_button_ReadAll);
            this.m_tabPage_Config.Controls.Add(this.m_button_WriteAll);
            this.m_tabPage_Config.Controls.Add(this.groupBox2);
            this.m_tabPage_Config.Controls.Add(this.label30);
            this.m_tabPage_Config.Controls.Add(this.m_Edit_AddrMainCal);
            this.m_tabPage_Config.Controls.Add(this.groupBox6);
            this.m_tabPage_Config.Location = new System.Drawing.Point(4, 22);
            this.m_tabPage_Config.Name = "m_tabPage_Config";
            this.m_tabPage_Config.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPage_Config.Size = new System.Drawing.Size(1333, 611);
            this.m_tabPage_Config.TabIndex = 0;
            this.m_tabPage_Config.Text = "参数配置";
            this.m_tabPage_Config.UseVisualStyleBackColor = true;
            // 
            // m_button_OWIACT
            // 
            this.m_button_OWIACT.Location = new System.Drawing.Point(498, 22);
            this.m_button_OWIACT.Name = "m_button_OWIACT";
            this.m_button_OWIACT.Size = new System.Drawing.Size(75, 23);
            this.m_button_OWIACT.TabIndex = 75;
            this.m_button_OWIACT.Text = "激活OWI";
            this.m_button_OWIACT.UseVisualStyleBackColor = true;
            this.m_button_OWIACT.Click += new System.EventHandler(this.m_button_OWIACT_Click);
            // 
            // m_Edit_OWIState
            // 
            this.m_Edit_OWIState.ForeColor = System.Drawing.Color.Yellow;
            this.m_Edit_OWIState.Location = new System.Drawing.Point(349, 24);
            this.m_Edit_OWIState.Name = "m_Edit_OWIState";
            this.m_Edit_OWIState.Size = new System.Drawing.Size(127, 21);
            this.m_Edit_OWIState.TabIndex = 74;
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(271, 27);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(47, 12);
            this.label60.TabIndex = 73;
            this.label60.Text = "OWI状态";
            // 
            // m_button_ReadSet
            // 
            this.m_button_ReadSet.Location = new System.Drawing.Point(905, 534);
            this.m_button_ReadSet.Name = "m_button_ReadSet";
            this.m_button_ReadSet.Size = new System.Drawing.Size(103, 37);
            this.m_button_ReadSet.TabIndex = 72;
            this.m_button_ReadSet.Text = "读出并重置";
            this.m_button_ReadSet.UseVisualStyleBackColor = true;
            this.m_button_ReadSet.Click += new System.EventHandler(this.m_button_ReadSet_Click);
            // 
            // m_button_ReadAll
            // 
            this.m_button_ReadAll.Location = new System.Drawing.Point(679, 534);
            this.m_button_ReadAll.Name = "m_button_ReadAll";
            this.m_button_ReadAll.Size = new System.Drawing.Size(103, 37);
            this.m_button_ReadAll.TabIndex = 71;
            this.m_button_ReadAll.Text = "全部读出";
            this.m_button_ReadAll.UseVisualStyleBackColor = true;
            this.m_button_ReadAll.Click += new System.EventHandler(this.m_button_ReadAll_Click);
            // 
            // m_button_WriteAll
            // 
            this.m_button_WriteAll.Location = new System.Drawing.Point(470, 534);
            this.m_button_WriteAll.Name = "m_button_WriteAll";
            this.m_button_WriteAll.Size = new System.Drawing.Size(103, 37);
            this.m_button_WriteAll.TabIndex = 70;
            this.m_button_WriteAll.Text = "全部写入";
            this.m_button_WriteAll.UseVisualStyleBackColor = true;
            this.m_button_WriteAll.Click += new System.EventHandler(this.m_button_WriteAll_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_button_CfgRtoW);
            this.groupBox2.Controls.Add(this.m_cmb_TempSig_R);
            this.groupBox2.Controls.Add(this.m_cmb_GateCon_R);
            this.groupBox2.Controls.Add(this.m_cmb_SupplyI_R);
            this.groupBox2.Controls.Add(this.m_cmb_TempCh_R);
            this.groupBox2.Controls.Add(this.m_cmb_TConvs_R);
            this.groupBox2.Controls.Add(this.m_cmb_TGain_R);
            this.groupBox2.Controls.Add(this.m_cmb_PConvs_R);
            this.groupBox2.Controls.Add(this.m_cmb_PGain_R);
            this.groupBox2.Controls.Add(this.m_cmb_SupllyV_R);
            this.groupBox2.Controls.Add(this.m_cmb_PullUp_R);
            this.groupBox2.Controls.Add(this.m_cmb_DACCap_R);
            this.groupBox2.Controls.Add(this.m_cmb_CurrOut_R);
            this.groupBox2.Controls.Add(this.m_cmb_DACGain_R);
            this.groupBox2.Controls.Add(this.m_Cmb_DACOutMode_R);
            this.groupBox2.Controls.Add(this.m_button_ReadCfg);
            this.groupBox2.Controls.Add(this.m_button_WriteCfg);
            this.groupBox2.Controls.Add(this.m_cmb_TempSig_W);
            this.groupBox2.Controls.Add(this.label40);
            this.groupBox2.Controls.Add(this.m_cmb_GateCon_W);
            this.groupBox2.Controls.Add(this.label39);
            this.groupBox2.Controls.Add(this.m_cmb_SupplyI_W);
            this.groupBox2.Controls.Add(this.label38);
            this.groupBox2.Controls.Add(this.m_cmb_TempCh_W);
            this.groupBox2.Controls.Add(this.label37);
            this.groupBox2.Controls.Add(this.m_cmb_TConvs_W);
            this.groupBox2.Controls.Add(this.label36);
            this.groupBox2.Controls.Add(this.m_cmb_TGain_W);
            this.groupBox2.Controls.Add(this.label35);
            this.groupBox2.Controls.Add(this.m_cmb_PConvs_W);
            this.groupBox2.Controls.Add(this.label34);
            this.groupBox2.Controls.Add(this.m_cmb_PGain_W);
            this.groupBox2.Controls.Add(this.label33);
            this.groupBox2.Controls.Add(this.m_cmb_SupllyV_W);
            this.groupBox2.Controls.Add(this.label32);
            this.groupBox2.Controls.Add(this.m_cmb_PullUp_W);
            this.groupBox2.Controls.Add(this.label31);
            this.groupBox2.Controls.Add(this.m_cmb_DACCap_W);
            this.groupBox2.Controls.Add(this.label29);
            this.groupBox2.Controls.Add(this.m_cmb_CurrOut_W);
            this.groupBox2.Controls.Add(this.label28);
            this.groupBox2.Controls.Add(this.m_cmb_DACGain_W);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.m_Cmb_DACOutMode_W);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Location = new System.Drawing.Point(22, 67);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(305, 525);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "配置参数(hex)";
            // 
            // m_button_CfgRtoW
            // 
            this.m_button_CfgRtoW.BackgroundImage = global::D03.Properties.Resources.arrow_left_b;
            this.m_button_CfgRtoW.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_button_CfgRtoW.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_button_CfgRtoW.Location = new System.Drawing.Point(158, 20);
            this.m_button_CfgRtoW.Name = "m_button_CfgRtoW";
            this.m_button_CfgRtoW.Size = new System.Drawing.Size(56, 23);
            this.m_button_CfgRtoW.TabIndex = 85;
            this.m_button_CfgRtoW.Text = "W     R";
            this.m_button_CfgRtoW.UseVisualStyleBackColor = true;
            this.m_button_CfgRtoW.Click += new System.EventHandler(this.m_button_CfgRtoW_Click);
            // 
            // m_cmb_TempSig_R
            // 
            this.m_cmb_TempSig_R.Enabled = false;
            this.m_cmb_TempSig_R.FormattingEnabled = true;
            this.m_cmb_TempSig_R.Items.AddRange(new object[] {
            "单端信号",
            "差分信号"});
            this.m_cmb_TempSig_R.Location = new System.Drawing.Point(195, 405);
            this.m_cmb_TempSig_R.Name = "m_cmb_TempSig_R";
            this.m_cmb_TempSig_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_TempSig_R.TabIndex = 84;
            // 
            // m_cmb_GateCon_R
            // 
            this.m_cmb_GateCon_R.Enabled = false;
            this.m_cmb_GateCon_R.FormattingEnabled = true;
            this.m_cmb_GateCon_R.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_GateCon_R.Location = new System.Drawing.Point(195, 378);
            this.m_cmb_GateCon_R.Name = "m_cmb_GateCon_R";
            this.m_cmb_GateCon_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_GateCon_R.TabIndex = 83;
            // 
            // m_cmb_SupplyI_R
            // 
            this.m_cmb_SupplyI_R.Enabled = false;
            this.m_cmb_SupplyI_R.FormattingEnabled = true;
            this.m_cmb_SupplyI_R.Items.AddRange(new object[] {
            "25uA",
            "50uA",
            "100uA",
            "500uA",
            "关闭"});
            this.m_cmb_SupplyI_R.Location = new System.Drawing.Point(195, 351);
            this.m_cmb_SupplyI_R.Name = "m_cmb_SupplyI_R";
            this.m_cmb_SupplyI_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_SupplyI_R.TabIndex = 82;
            // 
            // m_cmb_TempCh_R
            // 
            this.m_cmb_TempCh_R.Enabled = false;
            this.m_cmb_TempCh_R.FormattingEnabled = true;
            this.m_cmb_TempCh_R.Items.AddRange(new object[] {
            "VINTP--VINTN",
            "内部温度传感器"});
            this.m_cmb_TempCh_R.Location = new System.Drawing.Point(195, 324);
            this.m_cmb_TempCh_R.Name = "m_cmb_TempCh_R";
            this.m_cmb_TempCh_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_TempCh_R.TabIndex = 81;
            // 
            // m_cmb_TConvs_R
            // 
            this.m_cmb_TConvs_R.Enabled = false;
            this.m_cmb_TConvs_R.FormattingEnabled = true;
            this.m_cmb_TConvs_R.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_TConvs_R.Location = new System.Drawing.Point(195, 297);
            this.m_cmb_TConvs_R.Name = "m_cmb_TConvs_R";
            this.m_cmb_TConvs_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_TConvs_R.TabIndex = 80;
            // 
            // m_cmb_TGain_R
            // 
            this.m_cmb_TGain_R.Enabled = false;
            this.m_cmb_TGain_R.FormattingEnabled = true;
            this.m_cmb_TGain_R.Items.AddRange(new object[] {
            "1.33",
            "2.00",
            "5.00",
            "20.00"});
            this.m_cmb_TGain_R.Location = new System.Drawing.Point(195, 270);
            this.m_cmb_TGain_R.Name = "m_cmb_TGain_R";
            this.m_cmb_TGain_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_TGain_R.TabIndex = 79;
            // 
            // m_cmb_PConvs_R
            // 
            this.m_cmb_PConvs_R.Enabled = false;
            this.m_cmb_PConvs_R.FormattingEnabled = true;
            this.m_cmb_PConvs_R.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_PConvs_R.Location = new System.Drawing.Point(195, 244);
            this.m_cmb_PConvs_R.Name = "m_cmb_PConvs_R";
            this.m_cmb_PConvs_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_PConvs_R.TabIndex = 78;
            // 
            // m_cmb_PGain_R
            // 
            this.m_cmb_PGain_R.Enabled = false;
            this.m_cmb_PGain_R.FormattingEnabled = true;
            this.m_cmb_PGain_R.Items.AddRange(new object[] {
            "5.00",
            "5.48",
            "5.97",
            "6.56",
            "7.02",
            "8.00",
            "9.09",
            "10.00",
            "10.53",
            "11.11",
            "12.50",
            "13.33",
            "14.29",
            "16.00",
            "17.39",
            "18.18",
            "19.05",
            "20.00",
            "22.22",
            "25.00",
            "30.77",
            "36.36",
            "40.00",
            "44.44",
            "50.00",
            "57.14",
            "66.67",
            "80.00",
            "100.00",
            "133.33",
            "200.00",
            "400.00"});
            this.m_cmb_PGain_R.Location = new System.Drawing.Point(195, 217);
            this.m_cmb_PGain_R.Name = "m_cmb_PGain_R";
            this.m_cmb_PGain_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_PGain_R.TabIndex = 77;
            // 
            // m_cmb_SupllyV_R
            // 
            this.m_cmb_SupllyV_R.Enabled = false;
            this.m_cmb_SupllyV_R.FormattingEnabled = true;
            this.m_cmb_SupllyV_R.Items.AddRange(new object[] {
            "0",
            "1.25V",
            "2V",
            "2.5V"});
            this.m_cmb_SupllyV_R.Location = new System.Drawing.Point(195, 190);
            this.m_cmb_SupllyV_R.Name = "m_cmb_SupllyV_R";
            this.m_cmb_SupllyV_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_SupllyV_R.TabIndex = 76;
            // 
            // m_cmb_PullUp_R
            // 
            this.m_cmb_PullUp_R.Enabled = false;
            this.m_cmb_PullUp_R.FormattingEnabled = true;
            this.m_cmb_PullUp_R.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_PullUp_R.Location = new System.Drawing.Point(195, 162);
            this.m_cmb_PullUp_R.Name = "m_cmb_PullUp_R";
            this.m_cmb_PullUp_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_PullUp_R.TabIndex = 75;
            // 
            // m_cmb_DACCap_R
            // 
            this.m_cmb_DACCap_R.Enabled = false;
            this.m_cmb_DACCap_R.FormattingEnabled = true;
            this.m_cmb_DACCap_R.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_DACCap_R.Location = new System.Drawing.Point(195, 136);
            this.m_cmb_DACCap_R.Name = "m_cmb_DACCap_R";
            this.m_cmb_DACCap_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_DACCap_R.TabIndex = 74;
            // 
            // m_cmb_CurrOut_R
            // 
            this.m_cmb_CurrOut_R.Enabled = false;
            this.m_cmb_CurrOut_R.FormattingEnabled = true;
            this.m_cmb_CurrOut_R.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_CurrOut_R.Location = new System.Drawing.Point(195, 109);
            this.m_cmb_CurrOut_R.Name = "m_cmb_CurrOut_R";
            this.m_cmb_CurrOut_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_CurrOut_R.TabIndex = 73;
            // 
            // m_cmb_DACGain_R
            // 
            this.m_cmb_DACGain_R.Enabled = false;
            this.m_cmb_DACGain_R.FormattingEnabled = true;
            this.m_cmb_DACGain_R.Items.AddRange(new object[] {
            "关闭",
            "2.00V/V",
            "4.00V/V",
            "6.67V/V",
            "10V/V"});
            this.m_cmb_DACGain_R.Location = new System.Drawing.Point(195, 81);
            this.m_cmb_DACGain_R.Name = "m_cmb_DACGain_R";
            this.m_cmb_DACGain_R.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_DACGain_R.TabIndex = 72;
            // 
            // m_Cmb_DACOutMode_R
            // 
            this.m_Cmb_DACOutMode_R.Enabled = false;
            this.m_Cmb_DACOutMode_R.FormattingEnabled = true;
            this.m_Cmb_DACOutMode_R.Items.AddRange(new object[] {
            "绝对输出",
            "比例输出"});
            this.m_Cmb_DACOutMode_R.Location = new System.Drawing.Point(195, 51);
            this.m_Cmb_DACOutMode_R.Name = "m_Cmb_DACOutMode_R";
            this.m_Cmb_DACOutMode_R.Size = new System.Drawing.Size(83, 20);
            this.m_Cmb_DACOutMode_R.TabIndex = 71;
            // 
            // m_button_ReadCfg
            // 
            this.m_button_ReadCfg.Location = new System.Drawing.Point(174, 463);
            this.m_button_ReadCfg.Name = "m_button_ReadCfg";
            this.m_button_ReadCfg.Size = new System.Drawing.Size(95, 41);
            this.m_button_ReadCfg.TabIndex = 70;
            this.m_button_ReadCfg.Text = "读  出";
            this.m_button_ReadCfg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_button_ReadCfg.UseVisualStyleBackColor = true;
            this.m_button_ReadCfg.Click += new System.EventHandler(this.m_button_ReadCfg_Click);
            // 
            // m_button_WriteCfg
            // 
            this.m_button_WriteCfg.Location = new System.Drawing.Point(32, 463);
            this.m_button_WriteCfg.Name = "m_button_WriteCfg";
            this.m_button_WriteCfg.Size = new System.Drawing.Size(96, 41);
            this.m_button_WriteCfg.TabIndex = 69;
            this.m_button_WriteCfg.Text = "写  入";
            this.m_button_WriteCfg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_button_WriteCfg.UseVisualStyleBackColor = true;
            this.m_button_WriteCfg.Click += new System.EventHandler(this.m_button_WriteCfg_Click);
            // 
            // m_cmb_TempSig_W
            // 
            this.m_cmb_TempSig_W.FormattingEnabled = true;
            this.m_cmb_TempSig_W.Items.AddRange(new object[] {
            "单端信号",
            "差分信号"});
            this.m_cmb_TempSig_W.Location = new System.Drawing.Point(94, 405);
            this.m_cmb_TempSig_W.Name = "m_cmb_TempSig_W";
            this.m_cmb_TempSig_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_TempSig_W.TabIndex = 45;
            this.m_cmb_TempSig_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_TempSig_W_SelectedIndexChanged);
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(6, 408);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(53, 12);
            this.label40.TabIndex = 44;
            this.label40.Text = "温度信号";
            // 
            // m_cmb_GateCon_W
            // 
            this.m_cmb_GateCon_W.FormattingEnabled = true;
            this.m_cmb_GateCon_W.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_GateCon_W.Location = new System.Drawing.Point(94, 378);
            this.m_cmb_GateCon_W.Name = "m_cmb_GateCon_W";
            this.m_cmb_GateCon_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_GateCon_W.TabIndex = 42;
            this.m_cmb_GateCon_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_GateCon_W_SelectedIndexChanged);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(6, 381);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(41, 12);
            this.label39.TabIndex = 41;
            this.label39.Text = "门控制";
            // 
            // m_cmb_SupplyI_W
            // 
            this.m_cmb_SupplyI_W.FormattingEnabled = true;
            this.m_cmb_SupplyI_W.Items.AddRange(new object[] {
            "25uA",
            "50uA",
            "100uA",
            "500uA",
            "关闭"});
            this.m_cmb_SupplyI_W.Location = new System.Drawing.Point(94, 351);
            this.m_cmb_SupplyI_W.Name = "m_cmb_SupplyI_W";
            this.m_cmb_SupplyI_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_SupplyI_W.TabIndex = 39;
            this.m_cmb_SupplyI_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_SupplyI_W_SelectedIndexChanged);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(6, 354);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(59, 12);
            this.label38.TabIndex = 38;
            this.label38.Text = "恒流源(T)";
            // 
            // m_cmb_TempCh_W
            // 
            this.m_cmb_TempCh_W.FormattingEnabled = true;
            this.m_cmb_TempCh_W.Items.AddRange(new object[] {
            "VINTP--VINTN",
            "内部温度传感器"});
            this.m_cmb_TempCh_W.Location = new System.Drawing.Point(94, 324);
            this.m_cmb_TempCh_W.Name = "m_cmb_TempCh_W";
            this.m_cmb_TempCh_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_TempCh_W.TabIndex = 36;
            this.m_cmb_TempCh_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_TempCh_W_SelectedIndexChanged);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(6, 327);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(53, 12);
            this.label37.TabIndex = 35;
            this.label37.Text = "温度通道";
            // 
            // m_cmb_TConvs_W
            // 
            this.m_cmb_TConvs_W.FormattingEnabled = true;
            this.m_cmb_TConvs_W.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_TConvs_W.Location = new System.Drawing.Point(94, 297);
            this.m_cmb_TConvs_W.Name = "m_cmb_TConvs_W";
            this.m_cmb_TConvs_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_TConvs_W.TabIndex = 33;
            this.m_cmb_TConvs_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_TConvs_W_SelectedIndexChanged);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(6, 300);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(71, 12);
            this.label36.TabIndex = 32;
            this.label36.Text = "信号反转(T)";
            // 
            // m_cmb_TGain_W
            // 
            this.m_cmb_TGain_W.FormattingEnabled = true;
            this.m_cmb_TGain_W.Items.AddRange(new object[] {
            "1.33",
            "2.00",
            "5.00",
            "20.00"});
            this.m_cmb_TGain_W.Location = new System.Drawing.Point(94, 270);
            this.m_cmb_TGain_W.Name = "m_cmb_TGain_W";
            this.m_cmb_TGain_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_TGain_W.TabIndex = 30;
            this.m_cmb_TGain_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_TGain_W_SelectedIndexChanged);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(6, 273);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(71, 12);
            this.label35.TabIndex = 29;
            this.label35.Text = "放大倍数(T)";
            // 
            // m_cmb_PConvs_W
            // 
            this.m_cmb_PConvs_W.FormattingEnabled = true;
            this.m_cmb_PConvs_W.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_PConvs_W.Location = new System.Drawing.Point(94, 244);
            this.m_cmb_PConvs_W.Name = "m_cmb_PConvs_W";
            this.m_cmb_PConvs_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_PConvs_W.TabIndex = 27;
            this.m_cmb_PConvs_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_PConvs_W_SelectedIndexChanged);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(6, 247);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(71, 12);
            this.label34.TabIndex = 26;
            this.label34.Text = "信号反转(P)";
            // 
            // m_cmb_PGain_W
            // 
            this.m_cmb_PGain_W.FormattingEnabled = true;
            this.m_cmb_PGain_W.Items.AddRange(new object[] {
            "5.00",
            "5.48",
            "5.97",
            "6.56",
            "7.02",
            "8.00",
            "9.09",
            "10.00",
            "10.53",
            "11.11",
            "12.50",
            "13.33",
            "14.29",
            "16.00",
            "17.39",
            "18.18",
            "19.05",
            "20.00",
            "22.22",
            "25.00",
            "30.77",
            "36.36",
            "40.00",
            "44.44",
            "50.00",
            "57.14",
            "66.67",
            "80.00",
            "100.00",
            "133.33",
            "200.00",
            "400.00"});
            this.m_cmb_PGain_W.Location = new System.Drawing.Point(94, 217);
            this.m_cmb_PGain_W.Name = "m_cmb_PGain_W";
            this.m_cmb_PGain_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_PGain_W.TabIndex = 24;
            this.m_cmb_PGain_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_PGain_W_SelectedIndexChanged);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(6, 220);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(71, 12);
            this.label33.TabIndex = 23;
            this.label33.Text = "放大倍数(P)";
            // 
            // m_cmb_SupllyV_W
            // 
            this.m_cmb_SupllyV_W.FormattingEnabled = true;
            this.m_cmb_SupllyV_W.Items.AddRange(new object[] {
            "0V",
            "1.25V",
            "2V",
            "2.5V"});
            this.m_cmb_SupllyV_W.Location = new System.Drawing.Point(94, 190);
            this.m_cmb_SupllyV_W.Name = "m_cmb_SupllyV_W";
            this.m_cmb_SupllyV_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_SupllyV_W.TabIndex = 16;
            this.m_cmb_SupllyV_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_SupllyV_W_SelectedIndexChanged);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(6, 193);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(59, 12);
            this.label32.TabIndex = 15;
            this.label32.Text = "恒压源(P)";
            // 
            // m_cmb_PullUp_W
            // 
            this.m_cmb_PullUp_W.FormattingEnabled = true;
            this.m_cmb_PullUp_W.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_PullUp_W.Location = new System.Drawing.Point(94, 162);
            this.m_cmb_PullUp_W.Name = "m_cmb_PullUp_W";
            this.m_cmb_PullUp_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_PullUp_W.TabIndex = 13;
            this.m_cmb_PullUp_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_PullUp_W_SelectedIndexChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(6, 165);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(53, 12);
            this.label31.TabIndex = 12;
            this.label31.Text = "内部上拉";
            // 
            // m_cmb_DACCap_W
            // 
            this.m_cmb_DACCap_W.FormattingEnabled = true;
            this.m_cmb_DACCap_W.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_DACCap_W.Location = new System.Drawing.Point(94, 136);
            this.m_cmb_DACCap_W.Name = "m_cmb_DACCap_W";
            this.m_cmb_DACCap_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_DACCap_W.TabIndex = 10;
            this.m_cmb_DACCap_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_DACCap_W_SelectedIndexChanged);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(6, 139);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(47, 12);
            this.label29.TabIndex = 9;
            this.label29.Text = "DAC电容";
            // 
            // m_cmb_CurrOut_W
            // 
            this.m_cmb_CurrOut_W.FormattingEnabled = true;
            this.m_cmb_CurrOut_W.Items.AddRange(new object[] {
            "关闭",
            "打开"});
            this.m_cmb_CurrOut_W.Location = new System.Drawing.Point(94, 109);
            this.m_cmb_CurrOut_W.Name = "m_cmb_CurrOut_W";
            this.m_cmb_CurrOut_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_CurrOut_W.TabIndex = 7;
            this.m_cmb_CurrOut_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_CurrOut_W_SelectedIndexChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(6, 112);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(65, 12);
            this.label28.TabIndex = 6;
            this.label28.Text = "4-20mA输出";
            // 
            // m_cmb_DACGain_W
            // 
            this.m_cmb_DACGain_W.FormattingEnabled = true;
            this.m_cmb_DACGain_W.Items.AddRange(new object[] {
            "关闭",
            "2.00V/V",
            "4.00V/V",
            "6.67V/V",
            "10V/V"});
            this.m_cmb_DACGain_W.Location = new System.Drawing.Point(94, 81);
            this.m_cmb_DACGain_W.Name = "m_cmb_DACGain_W";
            this.m_cmb_DACGain_W.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_DACGain_W.TabIndex = 4;
            this.m_cmb_DACGain_W.SelectedIndexChanged += new System.EventHandler(this.m_cmb_DACGain_W_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 84);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 12);
            this.label16.TabIndex = 3;
            this.label16.Text = "DAC_Gain";
            // 
            // m_Cmb_DACOutMode_W
            // 
            this.m_Cmb_DACOutMode_W.FormattingEnabled = true;
            this.m_Cmb_DACOutMode_W.Items.AddRange(new object[] {
            "绝对输出",
            "比例输出"});
            this.m_Cmb_DACOutMode_W.Location = new System.Drawing.Point(94, 51);
            this.m_Cmb_DACOutMode_W.Name = "m_Cmb_DACOutMode_W";
            this.m_Cmb_DACOutMode_W.Size = new System.Drawing.Size(83, 20);
            this.m_Cmb_DACOutMode_W.TabIndex = 1;
            this.m_Cmb_DACOutMode_W.SelectedIndexChanged += new System.EventHandler(this.m_Cmb_DACOutMode_W_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 54);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(71, 12);
            this.label15.TabIndex = 0;
            this.label15.Text = "DAC输出模式";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label30.Location = new System.Drawing.Point(20, 27);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(53, 12);
            this.label30.TabIndex = 11;
            this.label30.Text = "通信地址";
            // 
            // m_Edit_AddrMainCal
            // 
            this.m_Edit_AddrMainCal.Location = new System.Drawing.Point(88, 24);
            this.m_Edit_AddrMainCal.Name = "m_Edit_AddrMainCal";
            this.m_Edit_AddrMainCal.Size = new System.Drawing.Size(100, 21);
            this.m_Edit_AddrMainCal.TabIndex = 12;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.m_button_EEPRtoW);
            this.groupBox6.Controls.Add(this.m_button_ReadCalPara);
            this.groupBox6.Controls.Add(this.groupBox3);
            this.groupBox6.Controls.Add(this.groupBox4);
            this.groupBox6.Controls.Add(this.groupBox5);
            this.groupBox6.Controls.Add(this.m_button_WrieCalPara);
            this.groupBox6.Location = new System.Drawing.Point(349, 67);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(969, 435);
            this.groupBox6.TabIndex = 69;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "EEP参数";
            // 
            // m_button_EEPRtoW
            // 
            this.m_button_EEPRtoW.BackgroundImage = global::D03.Properties.Resources.arrow_left_b;
            this.m_button_EEPRtoW.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_button_EEPRtoW.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_button_EEPRtoW.Location = new System.Drawing.Point(487, 10);
            this.m_button_EEPRtoW.Name = "m_button_EEPRtoW";
            this.m_button_EEPRtoW.Size = new System.Drawing.Size(61, 23);
            this.m_button_EEPRtoW.TabIndex = 86;
            this.m_button_EEPRtoW.Text = "W     R";
            this.m_button_EEPRtoW.UseVisualStyleBackColor = true;
            this.m_button_EEPRtoW.Click += new System.EventHandler(this.m_button_EEPRtoW_Click);
            // 
            // m_button_ReadCalPara
            // 
            this.m_button_ReadCalPara.Location = new System.Drawing.Point(556, 384);
            this.m_button_ReadCalPara.Name = "m_button_ReadCalPara";
            this.m_button_ReadCalPara.Size = new System.Drawing.Size(93, 41);
            this.m_button_ReadCalPara.TabIndex = 68;
            this.m_button_ReadCalPara.Text = "读  出";
            this.m_button_ReadCalPara.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_button_ReadCalPara.UseVisualStyleBackColor = true;
            this.m_button_ReadCalPara.Click += new System.EventHandler(this.m_button_ReadCalPara_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.m_Edit_PgainCal_R);
            this.groupBox3.Controls.Add(this.m_Edit_PgainCal_W);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.m_Edit_POfsetCal_R);
            this.groupBox3.Controls.Add(this.m_Edit_POfsetCal_W);
            this.groupBox3.Controls.Add(this.label27);
            this.groupBox3.Controls.Add(this.m_Edit_TOfsetCal_R);
            this.groupBox3.Controls.Add(this.m_Edit_TOfsetCal_W);
            this.groupBox3.Controls.Add(this.label26);
            this.groupBox3.Controls.Add(this.m_Edit_m3_R);
            this.groupBox3.Controls.Add(this.m_Edit_m3_W);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.m_Edit_m2_R);
            this.groupBox3.Controls.Add(this.m_Edit_m2_W);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.m_Edit_m1_R);
            this.groupBox3.Controls.Add(this.m_Edit_m1_W);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.m_Edit_m0_R);
            this.groupBox3.Controls.Add(this.m_Edit_m0_W);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.m_Edit_n3_R);
            this.groupBox3.Controls.Add(this.m_Edit_n3_W);
            this.groupBox3.Controls.Add(this.label22);
            this.groupBox3.Controls.Add(this.m_Edit_n2_R);
            this.groupBox3.Controls.Add(this.m_Edit_n2_W);
            this.groupBox3.Controls.Add(this.label23);
            this.groupBox3.Controls.Add(this.m_Edit_n1_R);
            this.groupBox3.Controls.Add(this.m_Edit_n1_W);
            this.groupBox3.Controls.Add(this.label24);
            this.groupBox3.Controls.Add(this.m_Edit_n0_R);
            this.groupBox3.Controls.Add(this.m_Edit_n0_W);
            this.groupBox3.Controls.Add(this.label25);
            this.groupBox3.Controls.Add(this.m_Edit_TgainCal_R);
            this.groupBox3.Controls.Add(this.m_Edit_TgainCal_W);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.m_Edit_g3_R);
            this.groupBox3.Controls.Add(this.m_Edit_g3_W);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.m_Edit_g2_R);
            this.groupBox3.Controls.Add(this.m_Edit_g2_W);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.m_Edit_g1_R);
            this.groupBox3.Controls.Add(this.m_Edit_g1_W);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.m_Edit_g0_R);
            this.groupBox3.Controls.Add(this.m_Edit_g0_W);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.m_Edit_h3_R);
            this.groupBox3.Controls.Add(this.m_Edit_h3_W);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.m_Edit_h2_R);
            this.groupBox3.Controls.Add(this.m_Edit_h2_W);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.m_Edit_h1_R);
            this.groupBox3.Controls.Add(this.m_Edit_h1_W);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.m_Edit_h0_R);
            this.groupBox3.Controls.Add(this.m_Edit_h0_W);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Location = new System.Drawing.Point(528, 27);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.groupBox3.Size = new System.Drawing.Size(435, 348);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "校准参数（hex）";
            // 
            // m_Edit_PgainCal_R
            // 
            this.m_Edit_PgainCal_R.Enabled = false;
            this.m_Edit_PgainCal_R.Location = new System.Drawing.Point(344, 253);
            this.m_Edit_PgainCal_R.Name = "m_Edit_PgainCal_R";
            this.m_Edit_PgainCal_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_PgainCal_R.TabIndex = 66;
            // 
            // m_Edit_PgainCal_W
            // 
            this.m_Edit_PgainCal_W.Location = new System.Drawing.Point(258, 253);
            this.m_Edit_PgainCal_W.Name = "m_Edit_PgainCal_W";
            this.m_Edit_PgainCal_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_PgainCal_W.TabIndex = 65;
            this.m_Edit_PgainCal_W.Leave += new System.EventHandler(this.m_Edit_PgainCal_W_Leave);
            this.m_Edit_PgainCal_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_PgainCal_W_KeyPress);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(214, 256);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(41, 12);
            this.label17.TabIndex = 64;
            this.label17.Text = "P_Gain";
            // 
            // m_Edit_POfsetCal_R
            // 
            this.m_Edit_POfsetCal_R.Enabled = false;
            this.m_Edit_POfsetCal_R.Location = new System.Drawing.Point(345, 283);
            this.m_Edit_POfsetCal_R.Name = "m_Edit_POfsetCal_R";
            this.m_Edit_POfsetCal_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_POfsetCal_R.TabIndex = 63;
            // 
            // m_Edit_POfsetCal_W
            // 
            this.m_Edit_POfsetCal_W.Location = new System.Drawing.Point(258, 280);
            this.m_Edit_POfsetCal_W.Name = "m_Edit_POfsetCal_W";
            this.m_Edit_POfsetCal_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_POfsetCal_W.TabIndex = 62;
            this.m_Edit_POfsetCal_W.Leave += new System.EventHandler(this.m_Edit_POfsetCal_W_Leave);
            this.m_Edit_POfsetCal_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_POfsetCal_W_KeyPress);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(214, 286);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(47, 12);
            this.label27.TabIndex = 61;
            this.label27.Text = "P_Ofset";
            // 
            // m_Edit_TOfsetCal_R
            // 
            this.m_Edit_TOfsetCal_R.Enabled = false;
            this.m_Edit_TOfsetCal_R.Location = new System.Drawing.Point(138, 280);
            this.m_Edit_TOfsetCal_R.Name = "m_Edit_TOfsetCal_R";
            this.m_Edit_TOfsetCal_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_TOfsetCal_R.TabIndex = 60;
            // 
            // m_Edit_TOfsetCal_W
            // 
            this.m_Edit_TOfsetCal_W.Location = new System.Drawing.Point(51, 277);
            this.m_Edit_TOfsetCal_W.Name = "m_Edit_TOfsetCal_W";
            this.m_Edit_TOfsetCal_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_TOfsetCal_W.TabIndex = 59;
            this.m_Edit_TOfsetCal_W.Leave += new System.EventHandler(this.m_Edit_TOfsetCal_W_Leave);
            this.m_Edit_TOfsetCal_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_TOfsetCal_W_KeyPress);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(6, 280);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(47, 12);
            this.label26.TabIndex = 58;
            this.label26.Text = "T_Ofset";
            // 
            // m_Edit_m3_R
            // 
            this.m_Edit_m3_R.Enabled = false;
            this.m_Edit_m3_R.Location = new System.Drawing.Point(344, 226);
            this.m_Edit_m3_R.Name = "m_Edit_m3_R";
            this.m_Edit_m3_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_m3_R.TabIndex = 56;
            // 
            // m_Edit_m3_W
            // 
            this.m_Edit_m3_W.Location = new System.Drawing.Point(258, 226);
            this.m_Edit_m3_W.Name = "m_Edit_m3_W";
            this.m_Edit_m3_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_m3_W.TabIndex = 55;
            this.m_Edit_m3_W.Leave += new System.EventHandler(this.m_Edit_m3_W_Leave);
            this.m_Edit_m3_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_m3_W_KeyPress);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(235, 226);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(17, 12);
            this.label18.TabIndex = 54;
            this.label18.Text = "m3";
            // 
            // m_Edit_m2_R
            // 
            this.m_Edit_m2_R.Enabled = false;
            this.m_Edit_m2_R.Location = new System.Drawing.Point(344, 199);
            this.m_Edit_m2_R.Name = "m_Edit_m2_R";
            this.m_Edit_m2_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_m2_R.TabIndex = 53;
            // 
            // m_Edit_m2_W
            // 
            this.m_Edit_m2_W.Location = new System.Drawing.Point(258, 199);
            this.m_Edit_m2_W.Name = "m_Edit_m2_W";
            this.m_Edit_m2_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_m2_W.TabIndex = 52;
            this.m_Edit_m2_W.Leave += new System.EventHandler(this.m_Edit_m2_W_Leave);
            this.m_Edit_m2_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_m2_W_KeyPress);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(235, 199);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(17, 12);
            this.label19.TabIndex = 51;
            this.label19.Text = "m2";
            // 
            // m_Edit_m1_R
            // 
            this.m_Edit_m1_R.Enabled = false;
            this.m_Edit_m1_R.Location = new System.Drawing.Point(344, 172);
            this.m_Edit_m1_R.Name = "m_Edit_m1_R";
            this.m_Edit_m1_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_m1_R.TabIndex = 50;
            // 
            // m_Edit_m1_W
            // 
            this.m_Edit_m1_W.Location = new System.Drawing.Point(258, 172);
            this.m_Edit_m1_W.Name = "m_Edit_m1_W";
            this.m_Edit_m1_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_m1_W.TabIndex = 49;
            this.m_Edit_m1_W.Leave += new System.EventHandler(this.m_Edit_m1_W_Leave);
            this.m_Edit_m1_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_m1_W_KeyPress);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(235, 172);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(17, 12);
            this.label20.TabIndex = 48;
            this.label20.Text = "m1";
            // 
            // m_Edit_m0_R
            // 
            this.m_Edit_m0_R.Enabled = false;
            this.m_Edit_m0_R.Location = new System.Drawing.Point(344, 145);
            this.m_Edit_m0_R.Name = "m_Edit_m0_R";
            this.m_Edit_m0_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_m0_R.TabIndex = 47;
            // 
            // m_Edit_m0_W
            // 
            this.m_Edit_m0_W.Location = new System.Drawing.Point(258, 145);
            this.m_Edit_m0_W.Name = "m_Edit_m0_W";
            this.m_Edit_m0_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_m0_W.TabIndex = 46;
            this.m_Edit_m0_W.Leave += new System.EventHandler(this.m_Edit_m0_W_Leave);
            this.m_Edit_m0_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_m0_W_KeyPress);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(235, 145);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(17, 12);
            this.label21.TabIndex = 45;
            this.label21.Text = "m0";
            // 
            // m_Edit_n3_R
            // 
            this.m_Edit_n3_R.Enabled = false;
            this.m_Edit_n3_R.Location = new System.Drawing.Point(344, 118);
            this.m_Edit_n3_R.Name = "m_Edit_n3_R";
            this.m_Edit_n3_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_n3_R.TabIndex = 44;
            // 
            // m_Edit_n3_W
            // 
            this.m_Edit_n3_W.Location = new System.Drawing.Point(258, 118);
            this.m_Edit_n3_W.Name = "m_Edit_n3_W";
            this.m_Edit_n3_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_n3_W.TabIndex = 43;
            this.m_Edit_n3_W.Leave += new System.EventHandler(this.m_Edit_n3_W_Leave);
            this.m_Edit_n3_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_n3_W_KeyPress);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(235, 118);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(17, 12);
            this.label22.TabIndex = 42;
            this.label22.Text = "n3";
            // 
            // m_Edit_n2_R
            // 
            this.m_Edit_n2_R.Enabled = false;
            this.m_Edit_n2_R.Location = new System.Drawing.Point(344, 91);
            this.m_Edit_n2_R.Name = "m_Edit_n2_R";
            this.m_Edit_n2_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_n2_R.TabIndex = 41;
            // 
            // m_Edit_n2_W
            // 
            this.m_Edit_n2_W.Location = new System.Drawing.Point(258, 91);
            this.m_Edit_n2_W.Name = "m_Edit_n2_W";
            this.m_Edit_n2_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_n2_W.TabIndex = 40;
            this.m_Edit_n2_W.Leave += new System.EventHandler(this.m_Edit_n2_W_Leave);
            this.m_Edit_n2_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_n2_W_KeyPress);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(235, 91);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(17, 12);
            this.label23.TabIndex = 39;
            this.label23.Text = "n2";
            // 
            // m_Edit_n1_R
            // 
            this.m_Edit_n1_R.Enabled = false;
            this.m_Edit_n1_R.Location = new System.Drawing.Point(344, 64);
            this.m_Edit_n1_R.Name = "m_Edit_n1_R";
            this.m_Edit_n1_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_n1_R.TabIndex = 38;
            // 
            // m_Edit_n1_W
            // 
            this.m_Edit_n1_W.Location = new System.Drawing.Point(258, 64);
            this.m_Edit_n1_W.Name = "m_Edit_n1_W";
            this.m_Edit_n1_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_n1_W.TabIndex = 37;
            this.m_Edit_n1_W.Leave += new System.EventHandler(this.m_Edit_n1_W_Leave);
            this.m_Edit_n1_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_n1_W_KeyPress);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(235, 64);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(17, 12);
            this.label24.TabIndex = 36;
            this.label24.Text = "n1";
            // 
            // m_Edit_n0_R
            // 
            this.m_Edit_n0_R.Enabled = false;
            this.m_Edit_n0_R.Location = new System.Drawing.Point(344, 37);
            this.m_Edit_n0_R.Name = "m_Edit_n0_R";
            this.m_Edit_n0_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_n0_R.TabIndex = 35;
            // 
            // m_Edit_n0_W
            // 
            this.m_Edit_n0_W.Location = new System.Drawing.Point(258, 37);
            this.m_Edit_n0_W.Name = "m_Edit_n0_W";
            this.m_Edit_n0_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_n0_W.TabIndex = 34;
            this.m_Edit_n0_W.Leave += new System.EventHandler(this.m_Edit_n0_W_Leave);
            this.m_Edit_n0_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_n0_W_KeyPress);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(235, 37);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(17, 12);
            this.label25.TabIndex = 33;
            this.label25.Text = "n0";
            // 
            // m_Edit_TgainCal_R
            // 
            this.m_Edit_TgainCal_R.Enabled = false;
            this.m_Edit_TgainCal_R.Location = new System.Drawing.Point(138, 253);
            this.m_Edit_TgainCal_R.Name = "m_Edit_TgainCal_R";
            this.m_Edit_TgainCal_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_TgainCal_R.TabIndex = 26;
            // 
            // m_Edit_TgainCal_W
            // 
            this.m_Edit_TgainCal_W.Location = new System.Drawing.Point(51, 250);
            this.m_Edit_TgainCal_W.Name = "m_Edit_TgainCal_W";
            this.m_Edit_TgainCal_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_TgainCal_W.TabIndex = 25;
            this.m_Edit_TgainCal_W.Leave += new System.EventHandler(this.m_Edit_TgainCal_W_Leave);
            this.m_Edit_TgainCal_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_TgainCal_W_KeyPress);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 253);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(41, 12);
            this.label14.TabIndex = 24;
            this.label14.Text = "T_Gain";
            // 
            // m_Edit_g3_R
            // 
            this.m_Edit_g3_R.Enabled = false;
            this.m_Edit_g3_R.Location = new System.Drawing.Point(138, 223);
            this.m_Edit_g3_R.Name = "m_Edit_g3_R";
            this.m_Edit_g3_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_g3_R.TabIndex = 23;
            // 
            // m_Edit_g3_W
            // 
            this.m_Edit_g3_W.Location = new System.Drawing.Point(51, 223);
            this.m_Edit_g3_W.Name = "m_Edit_g3_W";
            this.m_Edit_g3_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_g3_W.TabIndex = 22;
            this.m_Edit_g3_W.Leave += new System.EventHandler(this.m_Edit_g3_W_Leave);
            this.m_Edit_g3_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_g3_W_KeyPress);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(16, 226);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(17, 12);
            this.label13.TabIndex = 21;
            this.label13.Text = "g3";
            // 
            // m_Edit_g2_R
            // 
            this.m_Edit_g2_R.Enabled = false;
            this.m_Edit_g2_R.Location = new System.Drawing.Point(138, 196);
            this.m_Edit_g2_R.Name = "m_Edit_g2_R";
            this.m_Edit_g2_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_g2_R.TabIndex = 20;
            // 
            // m_Edit_g2_W
            // 
            this.m_Edit_g2_W.Location = new System.Drawing.Point(51, 196);
            this.m_Edit_g2_W.Name = "m_Edit_g2_W";
            this.m_Edit_g2_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_g2_W.TabIndex = 19;
            this.m_Edit_g2_W.Leave += new System.EventHandler(this.m_Edit_g2_W_Leave);
            this.m_Edit_g2_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_g2_W_KeyPress);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 199);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(17, 12);
            this.label12.TabIndex = 18;
            this.label12.Text = "g2";
            // 
            // m_Edit_g1_R
            // 
            this.m_Edit_g1_R.Enabled = false;
            this.m_Edit_g1_R.Location = new System.Drawing.Point(138, 169);
            this.m_Edit_g1_R.Name = "m_Edit_g1_R";
            this.m_Edit_g1_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_g1_R.TabIndex = 17;
            // 
            // m_Edit_g1_W
            // 
            this.m_Edit_g1_W.Location = new System.Drawing.Point(51, 169);
            this.m_Edit_g1_W.Name = "m_Edit_g1_W";
            this.m_Edit_g1_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_g1_W.TabIndex = 16;
            this.m_Edit_g1_W.Leave += new System.EventHandler(this.m_Edit_g1_W_Leave);
            this.m_Edit_g1_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_g1_W_KeyPress);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 172);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 12);
            this.label11.TabIndex = 15;
            this.label11.Text = "g1";
            // 
            // m_Edit_g0_R
            // 
            this.m_Edit_g0_R.Enabled = false;
            this.m_Edit_g0_R.Location = new System.Drawing.Point(138, 142);
            this.m_Edit_g0_R.Name = "m_Edit_g0_R";
            this.m_Edit_g0_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_g0_R.TabIndex = 14;
            // 
            // m_Edit_g0_W
            // 
            this.m_Edit_g0_W.Location = new System.Drawing.Point(51, 142);
            this.m_Edit_g0_W.Name = "m_Edit_g0_W";
            this.m_Edit_g0_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_g0_W.TabIndex = 13;
            this.m_Edit_g0_W.Leave += new System.EventHandler(this.m_Edit_g0_W_Leave);
            this.m_Edit_g0_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_g0_W_KeyPress);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 145);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(17, 12);
            this.label10.TabIndex = 12;
            this.label10.Text = "g0";
            // 
            // m_Edit_h3_R
            // 
            this.m_Edit_h3_R.Enabled = false;
            this.m_Edit_h3_R.Location = new System.Drawing.Point(138, 115);
            this.m_Edit_h3_R.Name = "m_Edit_h3_R";
            this.m_Edit_h3_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_h3_R.TabIndex = 11;
            // 
            // m_Edit_h3_W
            // 
            this.m_Edit_h3_W.Location = new System.Drawing.Point(51, 115);
            this.m_Edit_h3_W.Name = "m_Edit_h3_W";
            this.m_Edit_h3_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_h3_W.TabIndex = 10;
            this.m_Edit_h3_W.Leave += new System.EventHandler(this.m_Edit_h3_W_Leave);
            this.m_Edit_h3_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_h3_W_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 118);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 12);
            this.label9.TabIndex = 9;
            this.label9.Text = "h3";
            // 
            // m_Edit_h2_R
            // 
            this.m_Edit_h2_R.Enabled = false;
            this.m_Edit_h2_R.Location = new System.Drawing.Point(138, 88);
            this.m_Edit_h2_R.Name = "m_Edit_h2_R";
            this.m_Edit_h2_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_h2_R.TabIndex = 8;
            // 
            // m_Edit_h2_W
            // 
            this.m_Edit_h2_W.Location = new System.Drawing.Point(51, 88);
            this.m_Edit_h2_W.Name = "m_Edit_h2_W";
            this.m_Edit_h2_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_h2_W.TabIndex = 7;
            this.m_Edit_h2_W.Leave += new System.EventHandler(this.m_Edit_h2_W_Leave);
            this.m_Edit_h2_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_h2_W_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 91);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(17, 12);
            this.label8.TabIndex = 6;
            this.label8.Text = "h2";
            // 
            // m_Edit_h1_R
            // 
            this.m_Edit_h1_R.Enabled = false;
            this.m_Edit_h1_R.Location = new System.Drawing.Point(138, 61);
            this.m_Edit_h1_R.Name = "m_Edit_h1_R";
            this.m_Edit_h1_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_h1_R.TabIndex = 5;
            // 
            // m_Edit_h1_W
            // 
            this.m_Edit_h1_W.Location = new System.Drawing.Point(51, 61);
            this.m_Edit_h1_W.Name = "m_Edit_h1_W";
            this.m_Edit_h1_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_h1_W.TabIndex = 4;
            this.m_Edit_h1_W.Leave += new System.EventHandler(this.m_Edit_h1_W_Leave);
            this.m_Edit_h1_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_h1_W_KeyPress);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 64);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 3;
            this.label7.Text = "h1";
            // 
            // m_Edit_h0_R
            // 
            this.m_Edit_h0_R.Enabled = false;
            this.m_Edit_h0_R.Location = new System.Drawing.Point(138, 34);
            this.m_Edit_h0_R.Name = "m_Edit_h0_R";
            this.m_Edit_h0_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_h0_R.TabIndex = 2;
            // 
            // m_Edit_h0_W
            // 
            this.m_Edit_h0_W.Location = new System.Drawing.Point(51, 34);
            this.m_Edit_h0_W.Name = "m_Edit_h0_W";
            this.m_Edit_h0_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_h0_W.TabIndex = 1;
            this.m_Edit_h0_W.Leave += new System.EventHandler(this.m_Edit_h0_W_Leave);
            this.m_Edit_h0_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_h0_W_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 37);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "h0";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.m_label_Unit_Clampmin);
            this.groupBox4.Controls.Add(this.m_label_Unit_Clampmax);
            this.groupBox4.Controls.Add(this.m_label_Unit_Nommin);
            this.groupBox4.Controls.Add(this.m_label_Unit_Nommax);
            this.groupBox4.Controls.Add(this.m_Edit_Error2_R);
            this.groupBox4.Controls.Add(this.m_Edit_Error2_W);
            this.groupBox4.Controls.Add(this.m_Edit_VClampMin_R);
            this.groupBox4.Controls.Add(this.m_Edit_NomPressMin_W);
            this.groupBox4.Controls.Add(this.m_Edit_VClampMin_W);
            this.groupBox4.Controls.Add(this.label58);
            this.groupBox4.Controls.Add(this.m_Edit_Error1_R);
            this.groupBox4.Controls.Add(this.m_Edit_Error1_W);
            this.groupBox4.Controls.Add(this.label57);
            this.groupBox4.Controls.Add(this.label56);
            this.groupBox4.Controls.Add(this.m_Edit_DiagStatus_W);
            this.groupBox4.Controls.Add(this.m_Edit_DiagStatus_R);
            this.groupBox4.Controls.Add(this.label55);
            this.groupBox4.Controls.Add(this.m_Edit_VClampMax_W);
            this.groupBox4.Controls.Add(this.m_Edit_VClampMax_R);
            this.groupBox4.Controls.Add(this.m_Edit_AFEDiagMask_R);
            this.groupBox4.Controls.Add(this.m_Edit_EEPLock_W);
            this.groupBox4.Controls.Add(this.label49);
            this.groupBox4.Controls.Add(this.m_Edit_NomPressMax_R);
            this.groupBox4.Controls.Add(this.m_Edit_NomPressMax_W);
            this.groupBox4.Controls.Add(this.label54);
            this.groupBox4.Controls.Add(this.m_Edit_AFEDiagMask_W);
            this.groupBox4.Controls.Add(this.label53);
            this.groupBox4.Controls.Add(this.label50);
            this.groupBox4.Controls.Add(this.m_Edit_NomPressMin_R);
            this.groupBox4.Controls.Add(this.m_Edit_AFEDiagCfg_R);
            this.groupBox4.Controls.Add(this.m_Edit_EEPLock_R);
            this.groupBox4.Controls.Add(this.label52);
            this.groupBox4.Controls.Add(this.m_Edit_AFEDiagCfg_W);
            this.groupBox4.Controls.Add(this.label51);
            this.groupBox4.Location = new System.Drawing.Point(38, 197);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(474, 177);
            this.groupBox4.TabIndex = 15;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "功能参数(hex)";
            // 
            // m_label_Unit_Clampmin
            // 
            this.m_label_Unit_Clampmin.AutoSize = true;
            this.m_label_Unit_Clampmin.Location = new System.Drawing.Point(121, 109);
            this.m_label_Unit_Clampmin.Name = "m_label_Unit_Clampmin";
            this.m_label_Unit_Clampmin.Size = new System.Drawing.Size(11, 12);
            this.m_label_Unit_Clampmin.TabIndex = 124;
            this.m_label_Unit_Clampmin.Text = "V";
            // 
            // m_label_Unit_Clampmax
            // 
            this.m_label_Unit_Clampmax.AutoSize = true;
            this.m_label_Unit_Clampmax.Location = new System.Drawing.Point(121, 85);
            this.m_label_Unit_Clampmax.Name = "m_label_Unit_Clampmax";
            this.m_label_Unit_Clampmax.Size = new System.Drawing.Size(11, 12);
            this.m_label_Unit_Clampmax.TabIndex = 123;
            this.m_label_Unit_Clampmax.Text = "V";
            // 
            // m_label_Unit_Nommin
            // 
            this.m_label_Unit_Nommin.AutoSize = true;
            this.m_label_Unit_Nommin.Location = new System.Drawing.Point(121, 58);
            this.m_label_Unit_Nommin.Name = "m_label_Unit_Nommin";
            this.m_label_Unit_Nommin.Size = new System.Drawing.Size(11, 12);
            this.m_label_Unit_Nommin.TabIndex = 122;
            this.m_label_Unit_Nommin.Text = "V";
            // 
            // m_label_Unit_Nommax
            // 
            this.m_label_Unit_Nommax.AutoSize = true;
            this.m_label_Unit_Nommax.Location = new System.Drawing.Point(121, 28);
            this.m_label_Unit_Nommax.Name = "m_label_Unit_Nommax";
            this.m_label_Unit_Nommax.Size = new System.Drawing.Size(11, 12);
            this.m_label_Unit_Nommax.TabIndex = 121;
            this.m_label_Unit_Nommax.Text = "V";
            // 
            // m_Edit_Error2_R
            // 
            this.m_Edit_Error2_R.Enabled = false;
            this.m_Edit_Error2_R.Location = new System.Drawing.Point(386, 133);
            this.m_Edit_Error2_R.Name = "m_Edit_Error2_R";
            this.m_Edit_Error2_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_Error2_R.TabIndex = 118;
            // 
            // m_Edit_Error2_W
            // 
            this.m_Edit_Error2_W.Enabled = false;
            this.m_Edit_Error2_W.Location = new System.Drawing.Point(300, 133);
            this.m_Edit_Error2_W.Name = "m_Edit_Error2_W";
            this.m_Edit_Error2_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_Error2_W.TabIndex = 117;
            this.m_Edit_Error2_W.Leave += new System.EventHandler(this.m_Edit_Error2_W_Leave);
            // 
            // m_Edit_VClampMin_R
            // 
            this.m_Edit_VClampMin_R.Enabled = false;
            this.m_Edit_VClampMin_R.Location = new System.Drawing.Point(147, 106);
            this.m_Edit_VClampMin_R.Name = "m_Edit_VClampMin_R";
            this.m_Edit_VClampMin_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_VClampMin_R.TabIndex = 103;
            // 
            // m_Edit_NomPressMin_W
            // 
            this.m_Edit_NomPressMin_W.Location = new System.Drawing.Point(60, 52);
            this.m_Edit_NomPressMin_W.Name = "m_Edit_NomPressMin_W";
            this.m_Edit_NomPressMin_W.Size = new System.Drawing.Size(55, 21);
            this.m_Edit_NomPressMin_W.TabIndex = 90;
            this.m_Edit_NomPressMin_W.Leave += new System.EventHandler(this.m_Edit_NomPressMin_W_Leave);
            this.m_Edit_NomPressMin_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_NomPressMin_W_KeyPress);
            // 
            // m_Edit_VClampMin_W
            // 
            this.m_Edit_VClampMin_W.Location = new System.Drawing.Point(60, 106);
            this.m_Edit_VClampMin_W.Name = "m_Edit_VClampMin_W";
            this.m_Edit_VClampMin_W.Size = new System.Drawing.Size(55, 21);
            this.m_Edit_VClampMin_W.TabIndex = 102;
            this.m_Edit_VClampMin_W.Leave += new System.EventHandler(this.m_Edit_VClampMin_W_Leave);
            this.m_Edit_VClampMin_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_VClampMin_W_KeyPress);
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(223, 136);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(59, 12);
            this.label58.TabIndex = 116;
            this.label58.Text = "出错配置2";
            // 
            // m_Edit_Error1_R
            // 
            this.m_Edit_Error1_R.Enabled = false;
            this.m_Edit_Error1_R.Location = new System.Drawing.Point(386, 109);
            this.m_Edit_Error1_R.Name = "m_Edit_Error1_R";
            this.m_Edit_Error1_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_Error1_R.TabIndex = 115;
            // 
            // m_Edit_Error1_W
            // 
            this.m_Edit_Error1_W.Enabled = false;
            this.m_Edit_Error1_W.Location = new System.Drawing.Point(300, 109);
            this.m_Edit_Error1_W.Name = "m_Edit_Error1_W";
            this.m_Edit_Error1_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_Error1_W.TabIndex = 114;
            this.m_Edit_Error1_W.Leave += new System.EventHandler(this.m_Edit_Error1_W_Leave);
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(223, 112);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(59, 12);
            this.label57.TabIndex = 113;
            this.label57.Text = "出错配置1";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(6, 136);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(53, 12);
            this.label56.TabIndex = 110;
            this.label56.Text = "诊断状态";
            // 
            // m_Edit_DiagStatus_W
            // 
            this.m_Edit_DiagStatus_W.Location = new System.Drawing.Point(60, 133);
            this.m_Edit_DiagStatus_W.Name = "m_Edit_DiagStatus_W";
            this.m_Edit_DiagStatus_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_DiagStatus_W.TabIndex = 111;
            this.m_Edit_DiagStatus_W.Leave += new System.EventHandler(this.m_Edit_DiagStatus_W_Leave);
            // 
            // m_Edit_DiagStatus_R
            // 
            this.m_Edit_DiagStatus_R.Enabled = false;
            this.m_Edit_DiagStatus_R.Location = new System.Drawing.Point(147, 133);
            this.m_Edit_DiagStatus_R.Name = "m_Edit_DiagStatus_R";
            this.m_Edit_DiagStatus_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_DiagStatus_R.TabIndex = 112;
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(6, 109);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(53, 12);
            this.label55.TabIndex = 107;
            this.label55.Text = "钳位下限";
            // 
            // m_Edit_VClampMax_W
            // 
            this.m_Edit_VClampMax_W.Location = new System.Drawing.Point(60, 79);
            this.m_Edit_VClampMax_W.Name = "m_Edit_VClampMax_W";
            this.m_Edit_VClampMax_W.Size = new System.Drawing.Size(55, 21);
            this.m_Edit_VClampMax_W.TabIndex = 108;
            this.m_Edit_VClampMax_W.Leave += new System.EventHandler(this.m_Edit_VClampMax_W_Leave);
            this.m_Edit_VClampMax_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_VClampMax_W_KeyPress);
            // 
            // m_Edit_VClampMax_R
            // 
            this.m_Edit_VClampMax_R.Enabled = false;
            this.m_Edit_VClampMax_R.Location = new System.Drawing.Point(147, 79);
            this.m_Edit_VClampMax_R.Name = "m_Edit_VClampMax_R";
            this.m_Edit_VClampMax_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_VClampMax_R.TabIndex = 109;
            // 
            // m_Edit_AFEDiagMask_R
            // 
            this.m_Edit_AFEDiagMask_R.Enabled = false;
            this.m_Edit_AFEDiagMask_R.Location = new System.Drawing.Point(386, 82);
            this.m_Edit_AFEDiagMask_R.Name = "m_Edit_AFEDiagMask_R";
            this.m_Edit_AFEDiagMask_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_AFEDiagMask_R.TabIndex = 106;
            // 
            // m_Edit_EEPLock_W
            // 
            this.m_Edit_EEPLock_W.Enabled = false;
            this.m_Edit_EEPLock_W.Location = new System.Drawing.Point(300, 28);
            this.m_Edit_EEPLock_W.Name = "m_Edit_EEPLock_W";
            this.m_Edit_EEPLock_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_EEPLock_W.TabIndex = 96;
            this.m_Edit_EEPLock_W.Leave += new System.EventHandler(this.m_Edit_EEPLock_W_Leave);
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(6, 82);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(53, 12);
            this.label49.TabIndex = 101;
            this.label49.Text = "钳位上限";
            // 
            // m_Edit_NomPressMax_R
            // 
            this.m_Edit_NomPressMax_R.Enabled = false;
            this.m_Edit_NomPressMax_R.Location = new System.Drawing.Point(147, 25);
            this.m_Edit_NomPressMax_R.Name = "m_Edit_NomPressMax_R";
            this.m_Edit_NomPressMax_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_NomPressMax_R.TabIndex = 94;
            // 
            // m_Edit_NomPressMax_W
            // 
            this.m_Edit_NomPressMax_W.Location = new System.Drawing.Point(60, 25);
            this.m_Edit_NomPressMax_W.Name = "m_Edit_NomPressMax_W";
            this.m_Edit_NomPressMax_W.Size = new System.Drawing.Size(55, 21);
            this.m_Edit_NomPressMax_W.TabIndex = 93;
            this.m_Edit_NomPressMax_W.Leave += new System.EventHandler(this.m_Edit_NomPressMax_W_Leave);
            this.m_Edit_NomPressMax_W.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_Edit_NomPressMax_W_KeyPress);
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(244, 28);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(47, 12);
            this.label54.TabIndex = 95;
            this.label54.Text = "EEP保护";
            // 
            // m_Edit_AFEDiagMask_W
            // 
            this.m_Edit_AFEDiagMask_W.Location = new System.Drawing.Point(300, 82);
            this.m_Edit_AFEDiagMask_W.Name = "m_Edit_AFEDiagMask_W";
            this.m_Edit_AFEDiagMask_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_AFEDiagMask_W.TabIndex = 105;
            this.m_Edit_AFEDiagMask_W.Leave += new System.EventHandler(this.m_Edit_AFEDiagMask_W_Leave);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(6, 58);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(53, 12);
            this.label53.TabIndex = 92;
            this.label53.Text = "压力下限";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(223, 85);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(71, 12);
            this.label50.TabIndex = 104;
            this.label50.Text = "AFE诊断屏蔽";
            // 
            // m_Edit_NomPressMin_R
            // 
            this.m_Edit_NomPressMin_R.Enabled = false;
            this.m_Edit_NomPressMin_R.Location = new System.Drawing.Point(147, 52);
            this.m_Edit_NomPressMin_R.Name = "m_Edit_NomPressMin_R";
            this.m_Edit_NomPressMin_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_NomPressMin_R.TabIndex = 91;
            // 
            // m_Edit_AFEDiagCfg_R
            // 
            this.m_Edit_AFEDiagCfg_R.Enabled = false;
            this.m_Edit_AFEDiagCfg_R.Location = new System.Drawing.Point(386, 55);
            this.m_Edit_AFEDiagCfg_R.Name = "m_Edit_AFEDiagCfg_R";
            this.m_Edit_AFEDiagCfg_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_AFEDiagCfg_R.TabIndex = 100;
            // 
            // m_Edit_EEPLock_R
            // 
            this.m_Edit_EEPLock_R.Enabled = false;
            this.m_Edit_EEPLock_R.Location = new System.Drawing.Point(386, 28);
            this.m_Edit_EEPLock_R.Name = "m_Edit_EEPLock_R";
            this.m_Edit_EEPLock_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_EEPLock_R.TabIndex = 97;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(223, 58);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(71, 12);
            this.label52.TabIndex = 98;
            this.label52.Text = "AFE诊断配置";
            // 
            // m_Edit_AFEDiagCfg_W
            // 
            this.m_Edit_AFEDiagCfg_W.Location = new System.Drawing.Point(300, 55);
            this.m_Edit_AFEDiagCfg_W.Name = "m_Edit_AFEDiagCfg_W";
            this.m_Edit_AFEDiagCfg_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_AFEDiagCfg_W.TabIndex = 99;
            this.m_Edit_AFEDiagCfg_W.Leave += new System.EventHandler(this.m_Edit_AFEDiagCfg_W_Leave);
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(6, 28);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(53, 12);
            this.label51.TabIndex = 89;
            this.label51.Text = "压力上限";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.m_cmb_Filt_StopFreq);
            this.groupBox5.Controls.Add(this.label47);
            this.groupBox5.Controls.Add(this.m_Edit_B2_R);
            this.groupBox5.Controls.Add(this.label45);
            this.groupBox5.Controls.Add(this.m_Edit_A2_W);
            this.groupBox5.Controls.Add(this.m_Edit_A2_R);
            this.groupBox5.Controls.Add(this.m_Edit_B2_W);
            this.groupBox5.Controls.Add(this.label46);
            this.groupBox5.Controls.Add(this.m_Edit_B1_R);
            this.groupBox5.Controls.Add(this.m_Edit_B0_R);
            this.groupBox5.Controls.Add(this.m_Edit_B1_W);
            this.groupBox5.Controls.Add(this.label44);
            this.groupBox5.Controls.Add(this.label41);
            this.groupBox5.Controls.Add(this.m_Edit_A0_W);
            this.groupBox5.Controls.Add(this.m_Edit_A0_R);
            this.groupBox5.Controls.Add(this.m_Edit_B0_W);
            this.groupBox5.Controls.Add(this.label43);
            this.groupBox5.Controls.Add(this.label42);
            this.groupBox5.Controls.Add(this.m_Edit_A1_W);
            this.groupBox5.Controls.Add(this.m_Edit_A1_R);
            this.groupBox5.Location = new System.Drawing.Point(38, 29);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(474, 156);
            this.groupBox5.TabIndex = 16;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "数字滤波器参数(hex)";
            // 
            // m_cmb_Filt_StopFreq
            // 
            this.m_cmb_Filt_StopFreq.FormattingEnabled = true;
            this.m_cmb_Filt_StopFreq.Items.AddRange(new object[] {
            "关闭",
            "600",
            "700",
            "800",
            "900",
            "1000",
            "1100",
            "1200",
            "1300",
            "1400",
            "1500",
            "1600",
            "1700",
            "1800",
            "1900",
            "2000",
            "2100",
            "2200",
            "2300",
            "2400",
            "2500"});
            this.m_cmb_Filt_StopFreq.Location = new System.Drawing.Point(193, 26);
            this.m_cmb_Filt_StopFreq.Name = "m_cmb_Filt_StopFreq";
            this.m_cmb_Filt_StopFreq.Size = new System.Drawing.Size(121, 20);
            this.m_cmb_Filt_StopFreq.TabIndex = 88;
            this.m_cmb_Filt_StopFreq.SelectedIndexChanged += new System.EventHandler(this.m_cmb_Filt_StopFreq_SelectedIndexChanged);
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(109, 29);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(53, 12);
            this.label47.TabIndex = 87;
            this.label47.Text = "截止频率";
            // 
            // m_Edit_B2_R
            // 
            this.m_Edit_B2_R.Enabled = false;
            this.m_Edit_B2_R.Location = new System.Drawing.Point(353, 123);
            this.m_Edit_B2_R.Name = "m_Edit_B2_R";
            this.m_Edit_B2_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_B2_R.TabIndex = 86;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(25, 123);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(17, 12);
            this.label45.TabIndex = 81;
            this.label45.Text = "A2";
            // 
            // m_Edit_A2_W
            // 
            this.m_Edit_A2_W.Enabled = false;
            this.m_Edit_A2_W.Location = new System.Drawing.Point(60, 120);
            this.m_Edit_A2_W.Name = "m_Edit_A2_W";
            this.m_Edit_A2_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_A2_W.TabIndex = 82;
            // 
            // m_Edit_A2_R
            // 
            this.m_Edit_A2_R.Enabled = false;
            this.m_Edit_A2_R.Location = new System.Drawing.Point(147, 120);
            this.m_Edit_A2_R.Name = "m_Edit_A2_R";
            this.m_Edit_A2_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_A2_R.TabIndex = 83;
            // 
            // m_Edit_B2_W
            // 
            this.m_Edit_B2_W.Enabled = false;
            this.m_Edit_B2_W.Location = new System.Drawing.Point(267, 123);
            this.m_Edit_B2_W.Name = "m_Edit_B2_W";
            this.m_Edit_B2_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_B2_W.TabIndex = 85;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(244, 123);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(17, 12);
            this.label46.TabIndex = 84;
            this.label46.Text = "B2";
            // 
            // m_Edit_B1_R
            // 
            this.m_Edit_B1_R.Enabled = false;
            this.m_Edit_B1_R.Location = new System.Drawing.Point(353, 96);
            this.m_Edit_B1_R.Name = "m_Edit_B1_R";
            this.m_Edit_B1_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_B1_R.TabIndex = 80;
            // 
            // m_Edit_B0_R
            // 
            this.m_Edit_B0_R.Enabled = false;
            this.m_Edit_B0_R.Location = new System.Drawing.Point(353, 69);
            this.m_Edit_B0_R.Name = "m_Edit_B0_R";
            this.m_Edit_B0_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_B0_R.TabIndex = 77;
            // 
            // m_Edit_B1_W
            // 
            this.m_Edit_B1_W.Enabled = false;
            this.m_Edit_B1_W.Location = new System.Drawing.Point(267, 96);
            this.m_Edit_B1_W.Name = "m_Edit_B1_W";
            this.m_Edit_B1_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_B1_W.TabIndex = 79;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(25, 69);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(17, 12);
            this.label44.TabIndex = 69;
            this.label44.Text = "A0";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(244, 96);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(17, 12);
            this.label41.TabIndex = 78;
            this.label41.Text = "B1";
            // 
            // m_Edit_A0_W
            // 
            this.m_Edit_A0_W.Enabled = false;
            this.m_Edit_A0_W.Location = new System.Drawing.Point(60, 66);
            this.m_Edit_A0_W.Name = "m_Edit_A0_W";
            this.m_Edit_A0_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_A0_W.TabIndex = 70;
            // 
            // m_Edit_A0_R
            // 
            this.m_Edit_A0_R.Enabled = false;
            this.m_Edit_A0_R.Location = new System.Drawing.Point(147, 66);
            this.m_Edit_A0_R.Name = "m_Edit_A0_R";
            this.m_Edit_A0_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_A0_R.TabIndex = 71;
            // 
            // m_Edit_B0_W
            // 
            this.m_Edit_B0_W.Enabled = false;
            this.m_Edit_B0_W.Location = new System.Drawing.Point(267, 69);
            this.m_Edit_B0_W.Name = "m_Edit_B0_W";
            this.m_Edit_B0_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_B0_W.TabIndex = 76;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(25, 96);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(17, 12);
            this.label43.TabIndex = 72;
            this.label43.Text = "A1";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(244, 69);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(17, 12);
            this.label42.TabIndex = 75;
            this.label42.Text = "B0";
            // 
            // m_Edit_A1_W
            // 
            this.m_Edit_A1_W.Enabled = false;
            this.m_Edit_A1_W.Location = new System.Drawing.Point(60, 93);
            this.m_Edit_A1_W.Name = "m_Edit_A1_W";
            this.m_Edit_A1_W.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_A1_W.TabIndex = 73;
            // 
            // m_Edit_A1_R
            // 
            this.m_Edit_A1_R.Enabled = false;
            this.m_Edit_A1_R.Location = new System.Drawing.Point(147, 93);
            this.m_Edit_A1_R.Name = "m_Edit_A1_R";
            this.m_Edit_A1_R.Size = new System.Drawing.Size(70, 21);
            this.m_Edit_A1_R.TabIndex = 74;
            // 
            // m_button_WrieCalPara
            // 
            this.m_button_WrieCalPara.Location = new System.Drawing.Point(334, 384);
            this.m_button_WrieCalPara.Name = "m_button_WrieCalPara";
            this.m_button_WrieCalPara.Size = new System.Drawing.Size(99, 41);
            this.m_button_WrieCalPara.TabIndex = 67;
            this.m_button_WrieCalPara.Text = "写  入";
            this.m_button_WrieCalPara.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_button_WrieCalPara.UseVisualStyleBackColor = true;
            this.m_button_WrieCalPara.Click += new System.EventHandler(this.m_button_WrieCalPara_Click);
            // 
            // FormMain300
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1362, 702);
            this.Controls.Add(this.MainMenu);
            this.Controls.Add(this.label48);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.m_Edit_MainCalCom);
            this.Controls.Add(this.m_tabControl_PGA300);
            this.Controls.Add(this.m_progressBar_Main);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain300";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "D03校准测试";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.m_tabPage_Calibration.ResumeLayout(false);
            this.m_tabPage_Calibration.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            this.m_MenuStrip_LookOut.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.m_tabControl_PGA300.ResumeLayout(false);
            this.m_tabPage_Config.ResumeLayout(false);
            this.m_tabPage_Config.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region "窗体设计器生成的代码"


        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.ProgressBar m_progressBar_Main;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.TextBox m_Edit_MainCalCom;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.MenuStrip MainMenu;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Menu_SaveCfg;
        private System.Windows.Forms.ToolStripMenuItem Menu_OpenCfg;
        private System.Windows.Forms.ToolStripMenuItem Menu_ResetFacCfg;
        private System.Windows.Forms.ToolStripMenuItem Menu_Exit;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_menu_SetCom;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_MainBoard;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_DACRef;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenuAbout;

        private System.Windows.Forms.TabControl m_tabControl_PGA300;

        private System.Windows.Forms.TabPage m_tabPage_Config;
        private System.Windows.Forms.TextBox m_Edit_AddrMainCal;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button m_button_ReadAll;
        private System.Windows.Forms.Button m_button_WriteAll;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox m_cmb_TempSig_W;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ComboBox m_cmb_GateCon_W;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.ComboBox m_cmb_SupplyI_W;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.ComboBox m_cmb_TempCh_W;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.ComboBox m_cmb_TConvs_W;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.ComboBox m_cmb_TGain_W;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.ComboBox m_cmb_PConvs_W;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.ComboBox m_cmb_PGain_W;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ComboBox m_cmb_SupllyV_W;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox m_cmb_PullUp_W;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox m_cmb_DACCap_W;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox m_cmb_CurrOut_W;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox m_cmb_DACGain_W;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox m_Cmb_DACOutMode_W;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button m_button_ReadCfg;
        private System.Windows.Forms.Button m_button_WriteCfg;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button m_button_ReadCalPara;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox m_Edit_PgainCal_R;
        private System.Windows.Forms.TextBox m_Edit_PgainCal_W;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox m_Edit_POfsetCal_R;
        private System.Windows.Forms.TextBox m_Edit_POfsetCal_W;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox m_Edit_TOfsetCal_R;
        private System.Windows.Forms.TextBox m_Edit_TOfsetCal_W;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox m_Edit_m3_R;
        private System.Windows.Forms.TextBox m_Edit_m3_W;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox m_Edit_m2_R;
        private System.Windows.Forms.TextBox m_Edit_m2_W;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox m_Edit_m1_R;
        private System.Windows.Forms.TextBox m_Edit_m1_W;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox m_Edit_m0_R;
        private System.Windows.Forms.TextBox m_Edit_m0_W;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox m_Edit_n3_R;
        private System.Windows.Forms.TextBox m_Edit_n3_W;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox m_Edit_n2_R;
        private System.Windows.Forms.TextBox m_Edit_n2_W;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox m_Edit_n1_R;
        private System.Windows.Forms.TextBox m_Edit_n1_W;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox m_Edit_n0_R;
        private System.Windows.Forms.TextBox m_Edit_n0_W;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox m_Edit_TgainCal_R;
        private System.Windows.Forms.TextBox m_Edit_TgainCal_W;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox m_Edit_g3_R;
        private System.Windows.Forms.TextBox m_Edit_g3_W;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox m_Edit_g2_R;
        private System.Windows.Forms.TextBox m_Edit_g2_W;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox m_Edit_g1_R;
        private System.Windows.Forms.TextBox m_Edit_g1_W;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox m_Edit_g0_R;
        private System.Windows.Forms.TextBox m_Edit_g0_W;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox m_Edit_h3_R;
        private System.Windows.Forms.TextBox m_Edit_h3_W;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox m_Edit_h2_R;
        private System.Windows.Forms.TextBox m_Edit_h2_W;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox m_Edit_h1_R;
        private System.Windows.Forms.TextBox m_Edit_h1_W;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox m_Edit_h0_R;
        private System.Windows.Forms.TextBox m_Edit_h0_W;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox m_Edit_Error2_R;
        private System.Windows.Forms.TextBox m_Edit_Error2_W;
        private System.Windows.Forms.TextBox m_Edit_VClampMin_R;
        private System.Windows.Forms.TextBox m_Edit_NomPressMin_W;
        private System.Windows.Forms.TextBox m_Edit_VClampMin_W;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.TextBox m_Edit_Error1_R;
        private System.Windows.Forms.TextBox m_Edit_Error1_W;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.TextBox m_Edit_DiagStatus_W;
        private System.Windows.Forms.TextBox m_Edit_DiagStatus_R;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.TextBox m_Edit_VClampMax_W;
        private System.Windows.Forms.TextBox m_Edit_VClampMax_R;
        private System.Windows.Forms.TextBox m_Edit_AFEDiagMask_R;
        private System.Windows.Forms.TextBox m_Edit_EEPLock_W;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TextBox m_Edit_NomPressMax_R;
        private System.Windows.Forms.TextBox m_Edit_NomPressMax_W;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.TextBox m_Edit_AFEDiagMask_W;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.TextBox m_Edit_NomPressMin_R;
        private System.Windows.Forms.TextBox m_Edit_AFEDiagCfg_R;
        private System.Windows.Forms.TextBox m_Edit_EEPLock_R;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.TextBox m_Edit_AFEDiagCfg_W;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox m_Edit_B2_R;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox m_Edit_A2_W;
        private System.Windows.Forms.TextBox m_Edit_A2_R;
        private System.Windows.Forms.TextBox m_Edit_B2_W;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox m_Edit_B1_R;
        private System.Windows.Forms.TextBox m_Edit_B0_R;
        private System.Windows.Forms.TextBox m_Edit_B1_W;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox m_Edit_A0_W;
        private System.Windows.Forms.TextBox m_Edit_A0_R;
        private System.Windows.Forms.TextBox m_Edit_B0_W;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox m_Edit_A1_W;
        private System.Windows.Forms.TextBox m_Edit_A1_R;
        private System.Windows.Forms.Button m_button_WrieCalPara;

        private System.Windows.Forms.TabPage m_tabPage_Calibration;
        private System.Windows.Forms.ComboBox m_cmb_Filt_StopFreq;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Button m_button_ReadSet;
        private System.Windows.Forms.Button m_button_EEPRtoW;
        private System.Windows.Forms.ComboBox m_cmb_TempSig_R;
        private System.Windows.Forms.ComboBox m_cmb_GateCon_R;
        private System.Windows.Forms.ComboBox m_cmb_SupplyI_R;
        private System.Windows.Forms.ComboBox m_cmb_TempCh_R;
        private System.Windows.Forms.ComboBox m_cmb_TConvs_R;
        private System.Windows.Forms.ComboBox m_cmb_TGain_R;
        private System.Windows.Forms.ComboBox m_cmb_PConvs_R;
        private System.Windows.Forms.ComboBox m_cmb_PGain_R;
        private System.Windows.Forms.ComboBox m_cmb_SupllyV_R;
        private System.Windows.Forms.ComboBox m_cmb_PullUp_R;
        private System.Windows.Forms.ComboBox m_cmb_DACCap_R;
        private System.Windows.Forms.ComboBox m_cmb_CurrOut_R;
        private System.Windows.Forms.ComboBox m_cmb_DACGain_R;
        private System.Windows.Forms.ComboBox m_Cmb_DACOutMode_R;
        private System.Windows.Forms.Label m_label_Unit_Clampmin;
        private System.Windows.Forms.Label m_label_Unit_Clampmax;
        private System.Windows.Forms.Label m_label_Unit_Nommin;
        private System.Windows.Forms.Label m_label_Unit_Nommax;
        private System.Windows.Forms.Button m_button_CfgRtoW;
        private System.Windows.Forms.Label label60;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_cmb_CalMode;
        private System.Windows.Forms.TextBox m_Edit_OutMax;
        private System.Windows.Forms.Label m_label_Unit;
        private System.Windows.Forms.TextBox m_Edit_OutMed;
        private System.Windows.Forms.TextBox m_Edit_OutHigh;
        private System.Windows.Forms.TextBox m_Edit_OutMin;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox m_cmb_OutputMode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button m_button_PreCal;
        private System.Windows.Forms.ComboBox m_cmb_PGain_Cal;
        private System.Windows.Forms.Button m_button_AutoGainP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox m_cmb_SysNum;
        private System.Windows.Forms.Button m_button_ConnectModule;
        private System.Windows.Forms.CheckBox m_checkBox_AutoThres;
        private System.Windows.Forms.ListView m_listView_main;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Button m_button_SetPT;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.Button m_button_SaveField;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton m_radio_T4Enable;
        private System.Windows.Forms.RadioButton m_radio_T3Enable;
        private System.Windows.Forms.RadioButton m_radio_T2Enable;
        private System.Windows.Forms.RadioButton m_radio_T1Enable;
        private System.Windows.Forms.Button m_button_SamT1P1;
        private System.Windows.Forms.Button m_button_SamT2P1;
        private System.Windows.Forms.Button m_button_SamT3P1;
        private System.Windows.Forms.Button m_button_SamT4P1;
        private System.Windows.Forms.Button m_button_SamT1P4;
        private System.Windows.Forms.Button m_button_SamT2P4;
        private System.Windows.Forms.Button m_button_SamT3P4;
        private System.Windows.Forms.Button m_button_SamT4P4;
        private System.Windows.Forms.Button m_button_SamT1P2;
        private System.Windows.Forms.Button m_button_SamT2P2;
        private System.Windows.Forms.Button m_button_SamT3P2;
        private System.Windows.Forms.Button m_button_SamT4P2;
        private System.Windows.Forms.Button m_button_SamT3P3;
        private System.Windows.Forms.Button m_button_SamT4P3;
        private System.Windows.Forms.Button m_button_SamT2P3;
        private System.Windows.Forms.Button m_button_SamT1P3;
        private System.Windows.Forms.ContextMenuStrip m_MenuStrip_LookOut;
        private System.Windows.Forms.ToolStripMenuItem m_MenuItem_LookOutput;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Button m_button_ComputeCalPara;
        private System.Windows.Forms.Button m_button_WriteCalPara;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Button m_button_VDDRaise;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Button m_button_OWIACT;
        private System.Windows.Forms.TextBox m_Edit_OWIState;
        private System.Windows.Forms.TextBox m_Edit_OWIState_Cal;
        private System.Windows.Forms.Button m_button_OWIACT_Cal;

        #endregion
    }
}
