/*
 * Edits one sound object (m_cDOSC) that belongs to a sound (m_cDSound), and can preview or export
 * the result. Load copies the object's fields into the controls and enables only those that apply
 * to its category. The Leave and SelectedIndexChanged handlers then write validated values
 * straight back into the object. The five tab labels choose which graph the panel draws and passes
 * mouse input to. Play, Stop, Save and WndProc call MakeSound and drive the wave-out device. The
 * caller must set m_szSndName, m_cDSound and m_cDOSC before the form loads, because Load reads
 * from them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace soundm_s
{
	public class FOSC : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shown read-only in lblSndName at load; no handler here writes it back.
		/// </summary>
		public string m_szSndName;
		/// <summary>
		/// Owning sound: it fills the input combo, maps combo positions to IDs, and supplies
		/// MakeSound and the wave player used by Play, Stop and Save.
		/// </summary>
		public CDSound m_cDSound;
		/// <summary>
		/// The object being edited. Handlers assign its fields directly, so each accepted edit
		/// takes effect at once and closing the form has nothing to commit or cancel.
		/// </summary>
		public CDOSC m_cDOSC;
		public FSave m_FSave;
		public bool bRegisterd;
		/// <summary>
		/// Graph index: 0 pitch, 1 filter, 2 volume, 3 pan, 4 wave. The same value chooses the
		/// highlighted tab, the graph drawn in Paint and the graph that receives MouseAct.
		/// </summary>
		public int m_nSelectedGraph;
		/// <summary>
		/// True between MouseDown and MouseUp on the panel. It is passed to MouseAct and decides
		/// whether a mouse move repaints.
		/// </summary>
		public bool m_bMouseButton;

		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnPlay;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Label lblGMax;
		private System.Windows.Forms.Label lblGMin;
		private System.Windows.Forms.Label lblGCenter;
		private System.Windows.Forms.Panel pnlGraph;
		private System.Windows.Forms.Label lblPitchG;
		private System.Windows.Forms.Label lblFilterG;
		private System.Windows.Forms.Label lblVolumeG;
		private System.Windows.Forms.Label lblPanG;
		private System.Windows.Forms.Label lblWaveG;
		private System.Windows.Forms.Label lblFreq;
		private System.Windows.Forms.Label lblVolume;
		private System.Windows.Forms.Label lblLength;
		private System.Windows.Forms.Label lblStart;
		private System.Windows.Forms.TextBox txtFreq;
		private System.Windows.Forms.TextBox txtVolume;
		private System.Windows.Forms.Label lblFreq2;
		private System.Windows.Forms.Label lblVolume2;
		private System.Windows.Forms.TextBox txtLength;
		private System.Windows.Forms.Label lblLength2;
		private System.Windows.Forms.TextBox txtStart;
		private System.Windows.Forms.Label lblStart2;
		private System.Windows.Forms.Label lblPitchWidth;
		private System.Windows.Forms.ComboBox cboPitchWidth;
		private System.Windows.Forms.Label lblPWidth;
		private System.Windows.Forms.TextBox txtPWidth;
		private System.Windows.Forms.Label lblPWidth2;
		private System.Windows.Forms.Label lblPWMDepth;
		private System.Windows.Forms.TextBox txtPWMDepth;
		private System.Windows.Forms.Label lblPWMDepth2;
		private System.Windows.Forms.Label lblPWMSpeed;
		private System.Windows.Forms.TextBox txtPWMSpeed;
		private System.Windows.Forms.Label lblPWMSpeed2;
		private System.Windows.Forms.Label lblMaxPW;
		private System.Windows.Forms.TextBox txtMaxPW;
		private System.Windows.Forms.Label lblMinPW;
		private System.Windows.Forms.TextBox txtMinPW;
		private System.Windows.Forms.ComboBox cboInputObj;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cboCalcMode;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblCat;
		private System.Windows.Forms.Label lblSndName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Button btnClose;
        private System.ComponentModel.Container components;
		/// <summary>
		/// Builds the controls and wires their handlers. The edited objects are not set here; the
		/// caller assigns them before showing the form.
		/// </summary>
		public FOSC()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// One save form is made per editor and reused for every export; Dispose releases it.
			m_FSave = new FSave();
		}

		//使用されているリソースに後処理を実行します。
		protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
				if (components != null) 
				{
					components.Dispose();
				}
				// The save form is kept for the editor's life and goes with it.
				m_FSave.Dispose();
            }
            base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで修正しないでください。

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOSC));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblCat = new System.Windows.Forms.Label();
			this.lblSndName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.cboInputObj = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cboCalcMode = new System.Windows.Forms.ComboBox();
			this.pnlGraph = new System.Windows.Forms.Panel();
			this.lblPitchG = new System.Windows.Forms.Label();
			this.lblFilterG = new System.Windows.Forms.Label();
			this.lblVolumeG = new System.Windows.Forms.Label();
			this.lblPanG = new System.Windows.Forms.Label();
			this.lblWaveG = new System.Windows.Forms.Label();
			this.lblFreq = new System.Windows.Forms.Label();
			this.lblVolume = new System.Windows.Forms.Label();
			this.lblLength = new System.Windows.Forms.Label();
			this.lblStart = new System.Windows.Forms.Label();
			this.txtFreq = new System.Windows.Forms.TextBox();
			this.txtVolume = new System.Windows.Forms.TextBox();
			this.lblFreq2 = new System.Windows.Forms.Label();
			this.lblVolume2 = new System.Windows.Forms.Label();
			this.txtLength = new System.Windows.Forms.TextBox();
			this.lblLength2 = new System.Windows.Forms.Label();
			this.txtStart = new System.Windows.Forms.TextBox();
			this.lblStart2 = new System.Windows.Forms.Label();
			this.lblPitchWidth = new System.Windows.Forms.Label();
			this.cboPitchWidth = new System.Windows.Forms.ComboBox();
			this.lblPWidth = new System.Windows.Forms.Label();
			this.txtPWidth = new System.Windows.Forms.TextBox();
			this.lblPWidth2 = new System.Windows.Forms.Label();
			this.lblPWMDepth = new System.Windows.Forms.Label();
			this.txtPWMDepth = new System.Windows.Forms.TextBox();
			this.lblPWMDepth2 = new System.Windows.Forms.Label();
			this.lblPWMSpeed = new System.Windows.Forms.Label();
			this.txtPWMSpeed = new System.Windows.Forms.TextBox();
			this.lblPWMSpeed2 = new System.Windows.Forms.Label();
			this.lblMaxPW = new System.Windows.Forms.Label();
			this.txtMaxPW = new System.Windows.Forms.TextBox();
			this.lblMinPW = new System.Windows.Forms.Label();
			this.txtMinPW = new System.Windows.Forms.TextBox();
			this.lblGMax = new System.Windows.Forms.Label();
			this.lblGMin = new System.Windows.Forms.Label();
			this.lblGCenter = new System.Windows.Forms.Label();
			this.btnPlay = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "サウンド名 :";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(98, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "発音オブジェクト名 :";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 49);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(110, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "発音オブジェクト種類 :";
			// 
			// lblCat
			// 
			this.lblCat.AutoSize = true;
			this.lblCat.Location = new System.Drawing.Point(128, 49);
			this.lblCat.Name = "lblCat";
			this.lblCat.Size = new System.Drawing.Size(104, 12);
			this.lblCat.TabIndex = 5;
			this.lblCat.Text = "発音オブジェクト種類";
			// 
			// lblSndName
			// 
			this.lblSndName.AutoSize = true;
			this.lblSndName.Location = new System.Drawing.Point(128, 9);
			this.lblSndName.Name = "lblSndName";
			this.lblSndName.Size = new System.Drawing.Size(54, 12);
			this.lblSndName.TabIndex = 1;
			this.lblSndName.Text = "サウンド名";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(130, 26);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(374, 19);
			this.txtName.TabIndex = 3;
			this.txtName.Leave += new System.EventHandler(this.txtName_Leave);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(657, 408);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 56;
			this.btnClose.Text = "閉じる(&X)";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// cboInputObj
			// 
			this.cboInputObj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInputObj.FormattingEnabled = true;
			this.cboInputObj.Location = new System.Drawing.Point(130, 64);
			this.cboInputObj.Name = "cboInputObj";
			this.cboInputObj.Size = new System.Drawing.Size(374, 20);
			this.cboInputObj.TabIndex = 7;
			this.cboInputObj.SelectedIndexChanged += new System.EventHandler(this.cboInputObj_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(510, 67);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(44, 12);
			this.label4.TabIndex = 8;
			this.label4.Text = "に対して";
			// 
			// cboCalcMode
			// 
			this.cboCalcMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCalcMode.FormattingEnabled = true;
			this.cboCalcMode.Location = new System.Drawing.Point(560, 64);
			this.cboCalcMode.Name = "cboCalcMode";
			this.cboCalcMode.Size = new System.Drawing.Size(95, 20);
			this.cboCalcMode.TabIndex = 9;
			this.cboCalcMode.SelectedIndexChanged += new System.EventHandler(this.cboCalcMode_SelectedIndexChanged);
			// 
			// pnlGraph
			// 
			this.pnlGraph.Location = new System.Drawing.Point(48, 124);
			this.pnlGraph.Name = "pnlGraph";
			this.pnlGraph.Size = new System.Drawing.Size(481, 201);
			this.pnlGraph.TabIndex = 10;
			this.pnlGraph.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlGraph_MouseDown);
			this.pnlGraph.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlGraph_MouseMove);
			this.pnlGraph.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlGraph_Paint);
			this.pnlGraph.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlGraph_MouseUp);
			// 
			// lblPitchG
			// 
			this.lblPitchG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblPitchG.Location = new System.Drawing.Point(48, 98);
			this.lblPitchG.Name = "lblPitchG";
			this.lblPitchG.Size = new System.Drawing.Size(58, 23);
			this.lblPitchG.TabIndex = 11;
			this.lblPitchG.Text = "ピッチ";
			this.lblPitchG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblPitchG.Click += new System.EventHandler(this.lblPitchG_Click);
			// 
			// lblFilterG
			// 
			this.lblFilterG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblFilterG.Location = new System.Drawing.Point(108, 98);
			this.lblFilterG.Name = "lblFilterG";
			this.lblFilterG.Size = new System.Drawing.Size(58, 23);
			this.lblFilterG.TabIndex = 12;
			this.lblFilterG.Text = "フィルター";
			this.lblFilterG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblFilterG.Click += new System.EventHandler(this.lblFilterG_Click);
			// 
			// lblVolumeG
			// 
			this.lblVolumeG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblVolumeG.Location = new System.Drawing.Point(168, 98);
			this.lblVolumeG.Name = "lblVolumeG";
			this.lblVolumeG.Size = new System.Drawing.Size(58, 23);
			this.lblVolumeG.TabIndex = 13;
			this.lblVolumeG.Text = "音量";
			this.lblVolumeG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblVolumeG.Click += new System.EventHandler(this.lblVolumeG_Click);
			// 
			// lblPanG
			// 
			this.lblPanG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblPanG.Location = new System.Drawing.Point(228, 98);
			this.lblPanG.Name = "lblPanG";
			this.lblPanG.Size = new System.Drawing.Size(58, 23);
			this.lblPanG.TabIndex = 14;
			this.lblPanG.Text = "パン";
			this.lblPanG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblPanG.Click += new System.EventHandler(this.lblPanG_Click);
			// 
			// lblWaveG
			// 
			this.lblWaveG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblWaveG.Location = new System.Drawing.Point(288, 98);
			this.lblWaveG.Name = "lblWaveG";
			this.lblWaveG.Size = new System.Drawing.Size(58, 23);
			this.lblWaveG.TabIndex = 15;
			this.lblWaveG.Text = "波形";
			this.lblWaveG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblWaveG.Click += new System.EventHandler(this.lblWaveG_Click);
			// 
			// lblFreq
			// 
			this.lblFreq.AutoSize = true;
			this.lblFreq.Location = new System.Drawing.Point(535, 126);
			this.lblFreq.Name = "lblFreq";
			this.lblFreq.Size = new System.Drawing.Size(41, 12);
			this.lblFreq.TabIndex = 16;
			this.lblFreq.Text = "周波数";
			// 
			// lblVolume
			// 
			this.lblVolume.AutoSize = true;
			this.lblVolume.Location = new System.Drawing.Point(535, 148);
			this.lblVolume.Name = "lblVolume";
			this.lblVolume.Size = new System.Drawing.Size(29, 12);
			this.lblVolume.TabIndex = 17;
			this.lblVolume.Text = "音量";
			// 
			// lblLength
			// 
			this.lblLength.AutoSize = true;
			this.lblLength.Location = new System.Drawing.Point(535, 169);
			this.lblLength.Name = "lblLength";
			this.lblLength.Size = new System.Drawing.Size(25, 12);
			this.lblLength.TabIndex = 19;
			this.lblLength.Text = "長さ";
			// 
			// lblStart
			// 
			this.lblStart.AutoSize = true;
			this.lblStart.Location = new System.Drawing.Point(535, 190);
			this.lblStart.Name = "lblStart";
			this.lblStart.Size = new System.Drawing.Size(53, 12);
			this.lblStart.TabIndex = 20;
			this.lblStart.Text = "発音開始";
			// 
			// txtFreq
			// 
			this.txtFreq.Location = new System.Drawing.Point(615, 124);
			this.txtFreq.Name = "txtFreq";
			this.txtFreq.Size = new System.Drawing.Size(75, 19);
			this.txtFreq.TabIndex = 21;
			this.txtFreq.Leave += new System.EventHandler(this.txtFreq_Leave);
			// 
			// txtVolume
			// 
			this.txtVolume.Location = new System.Drawing.Point(615, 145);
			this.txtVolume.Name = "txtVolume";
			this.txtVolume.Size = new System.Drawing.Size(75, 19);
			this.txtVolume.TabIndex = 22;
			this.txtVolume.Leave += new System.EventHandler(this.txtVolume_Leave);
			// 
			// lblFreq2
			// 
			this.lblFreq2.AutoSize = true;
			this.lblFreq2.Location = new System.Drawing.Point(696, 127);
			this.lblFreq2.Name = "lblFreq2";
			this.lblFreq2.Size = new System.Drawing.Size(18, 12);
			this.lblFreq2.TabIndex = 23;
			this.lblFreq2.Text = "Hz";
			// 
			// lblVolume2
			// 
			this.lblVolume2.AutoSize = true;
			this.lblVolume2.Location = new System.Drawing.Point(696, 148);
			this.lblVolume2.Name = "lblVolume2";
			this.lblVolume2.Size = new System.Drawing.Size(11, 12);
			this.lblVolume2.TabIndex = 24;
			this.lblVolume2.Text = "%";
			// 
			// txtLength
			// 
			this.txtLength.Location = new System.Drawing.Point(615, 166);
			this.txtLength.Name = "txtLength";
			this.txtLength.Size = new System.Drawing.Size(75, 19);
			this.txtLength.TabIndex = 27;
			this.txtLength.Leave += new System.EventHandler(this.txtLength_Leave);
			// 
			// lblLength2
			// 
			this.lblLength2.AutoSize = true;
			this.lblLength2.Location = new System.Drawing.Point(696, 169);
			this.lblLength2.Name = "lblLength2";
			this.lblLength2.Size = new System.Drawing.Size(33, 12);
			this.lblLength2.TabIndex = 28;
			this.lblLength2.Text = "mSec";
			// 
			// txtStart
			// 
			this.txtStart.Location = new System.Drawing.Point(615, 187);
			this.txtStart.Name = "txtStart";
			this.txtStart.Size = new System.Drawing.Size(75, 19);
			this.txtStart.TabIndex = 29;
			this.txtStart.Leave += new System.EventHandler(this.txtStart_Leave);
			// 
			// lblStart2
			// 
			this.lblStart2.AutoSize = true;
			this.lblStart2.Location = new System.Drawing.Point(696, 190);
			this.lblStart2.Name = "lblStart2";
			this.lblStart2.Size = new System.Drawing.Size(33, 12);
			this.lblStart2.TabIndex = 30;
			this.lblStart2.Text = "mSec";
			// 
			// lblPitchWidth
			// 
			this.lblPitchWidth.AutoSize = true;
			this.lblPitchWidth.Location = new System.Drawing.Point(535, 222);
			this.lblPitchWidth.Name = "lblPitchWidth";
			this.lblPitchWidth.Size = new System.Drawing.Size(66, 12);
			this.lblPitchWidth.TabIndex = 31;
			this.lblPitchWidth.Text = "ピッチ変化幅";
			// 
			// cboPitchWidth
			// 
			this.cboPitchWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPitchWidth.FormattingEnabled = true;
			this.cboPitchWidth.Location = new System.Drawing.Point(615, 219);
			this.cboPitchWidth.Name = "cboPitchWidth";
			this.cboPitchWidth.Size = new System.Drawing.Size(110, 20);
			this.cboPitchWidth.TabIndex = 33;
			this.cboPitchWidth.SelectedIndexChanged += new System.EventHandler(this.cboPitchWidth_SelectedIndexChanged);
			// 
			// lblPWidth
			// 
			this.lblPWidth.AutoSize = true;
			this.lblPWidth.Location = new System.Drawing.Point(12, 339);
			this.lblPWidth.Name = "lblPWidth";
			this.lblPWidth.Size = new System.Drawing.Size(86, 12);
			this.lblPWidth.TabIndex = 35;
			this.lblPWidth.Text = "矩形波 パルス幅";
			// 
			// txtPWidth
			// 
			this.txtPWidth.Location = new System.Drawing.Point(119, 336);
			this.txtPWidth.Name = "txtPWidth";
			this.txtPWidth.Size = new System.Drawing.Size(39, 19);
			this.txtPWidth.TabIndex = 36;
			this.txtPWidth.Leave += new System.EventHandler(this.txtPWidth_Leave);
			// 
			// lblPWidth2
			// 
			this.lblPWidth2.AutoSize = true;
			this.lblPWidth2.Location = new System.Drawing.Point(164, 339);
			this.lblPWidth2.Name = "lblPWidth2";
			this.lblPWidth2.Size = new System.Drawing.Size(11, 12);
			this.lblPWidth2.TabIndex = 37;
			this.lblPWidth2.Text = "%";
			// 
			// lblPWMDepth
			// 
			this.lblPWMDepth.AutoSize = true;
			this.lblPWMDepth.Location = new System.Drawing.Point(189, 339);
			this.lblPWMDepth.Name = "lblPWMDepth";
			this.lblPWMDepth.Size = new System.Drawing.Size(58, 12);
			this.lblPWMDepth.TabIndex = 38;
			this.lblPWMDepth.Text = "PWMデプス";
			// 
			// txtPWMDepth
			// 
			this.txtPWMDepth.Location = new System.Drawing.Point(265, 336);
			this.txtPWMDepth.Name = "txtPWMDepth";
			this.txtPWMDepth.Size = new System.Drawing.Size(39, 19);
			this.txtPWMDepth.TabIndex = 39;
			this.txtPWMDepth.Leave += new System.EventHandler(this.txtPWMDepth_Leave);
			// 
			// lblPWMDepth2
			// 
			this.lblPWMDepth2.AutoSize = true;
			this.lblPWMDepth2.Location = new System.Drawing.Point(310, 339);
			this.lblPWMDepth2.Name = "lblPWMDepth2";
			this.lblPWMDepth2.Size = new System.Drawing.Size(11, 12);
			this.lblPWMDepth2.TabIndex = 40;
			this.lblPWMDepth2.Text = "%";
			// 
			// lblPWMSpeed
			// 
			this.lblPWMSpeed.AutoSize = true;
			this.lblPWMSpeed.Location = new System.Drawing.Point(342, 339);
			this.lblPWMSpeed.Name = "lblPWMSpeed";
			this.lblPWMSpeed.Size = new System.Drawing.Size(67, 12);
			this.lblPWMSpeed.TabIndex = 41;
			this.lblPWMSpeed.Text = "PWMスピード";
			// 
			// txtPWMSpeed
			// 
			this.txtPWMSpeed.Location = new System.Drawing.Point(415, 336);
			this.txtPWMSpeed.Name = "txtPWMSpeed";
			this.txtPWMSpeed.Size = new System.Drawing.Size(39, 19);
			this.txtPWMSpeed.TabIndex = 42;
			this.txtPWMSpeed.Leave += new System.EventHandler(this.txtPWMSpeed_Leave);
			// 
			// lblPWMSpeed2
			// 
			this.lblPWMSpeed2.AutoSize = true;
			this.lblPWMSpeed2.Location = new System.Drawing.Point(460, 339);
			this.lblPWMSpeed2.Name = "lblPWMSpeed2";
			this.lblPWMSpeed2.Size = new System.Drawing.Size(33, 12);
			this.lblPWMSpeed2.TabIndex = 43;
			this.lblPWMSpeed2.Text = "mSec";
			// 
			// lblMaxPW
			// 
			this.lblMaxPW.AutoSize = true;
			this.lblMaxPW.Location = new System.Drawing.Point(12, 361);
			this.lblMaxPW.Name = "lblMaxPW";
			this.lblMaxPW.Size = new System.Drawing.Size(101, 12);
			this.lblMaxPW.TabIndex = 44;
			this.lblMaxPW.Text = "ノイズ 最大パルス幅";
			// 
			// txtMaxPW
			// 
			this.txtMaxPW.Location = new System.Drawing.Point(119, 358);
			this.txtMaxPW.Name = "txtMaxPW";
			this.txtMaxPW.Size = new System.Drawing.Size(39, 19);
			this.txtMaxPW.TabIndex = 45;
			this.txtMaxPW.Leave += new System.EventHandler(this.txtMaxPW_Leave);
			// 
			// lblMinPW
			// 
			this.lblMinPW.AutoSize = true;
			this.lblMinPW.Location = new System.Drawing.Point(189, 361);
			this.lblMinPW.Name = "lblMinPW";
			this.lblMinPW.Size = new System.Drawing.Size(70, 12);
			this.lblMinPW.TabIndex = 47;
			this.lblMinPW.Text = "最小パルス幅";
			// 
			// txtMinPW
			// 
			this.txtMinPW.Location = new System.Drawing.Point(265, 358);
			this.txtMinPW.Name = "txtMinPW";
			this.txtMinPW.Size = new System.Drawing.Size(39, 19);
			this.txtMinPW.TabIndex = 48;
			this.txtMinPW.Leave += new System.EventHandler(this.txtMinPW_Leave);
			// 
			// lblGMax
			// 
			this.lblGMax.Location = new System.Drawing.Point(12, 124);
			this.lblGMax.Name = "lblGMax";
			this.lblGMax.Size = new System.Drawing.Size(33, 12);
			this.lblGMax.TabIndex = 51;
			this.lblGMax.Text = "XXXX";
			this.lblGMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblGMin
			// 
			this.lblGMin.Location = new System.Drawing.Point(12, 313);
			this.lblGMin.Name = "lblGMin";
			this.lblGMin.Size = new System.Drawing.Size(33, 12);
			this.lblGMin.TabIndex = 52;
			this.lblGMin.Text = "XXXX";
			this.lblGMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblGCenter
			// 
			this.lblGCenter.Location = new System.Drawing.Point(12, 215);
			this.lblGCenter.Name = "lblGCenter";
			this.lblGCenter.Size = new System.Drawing.Size(33, 12);
			this.lblGCenter.TabIndex = 53;
			this.lblGCenter.Text = "XXXX";
			this.lblGCenter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnPlay
			// 
			this.btnPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnPlay.Location = new System.Drawing.Point(12, 408);
			this.btnPlay.Name = "btnPlay";
			this.btnPlay.Size = new System.Drawing.Size(75, 23);
			this.btnPlay.TabIndex = 54;
			this.btnPlay.Text = "再生(&P)";
			this.btnPlay.UseVisualStyleBackColor = true;
			this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
			// 
			// btnStop
			// 
			this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnStop.Location = new System.Drawing.Point(93, 408);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(75, 23);
			this.btnStop.TabIndex = 55;
			this.btnStop.Text = "停止(&S)";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSave.Location = new System.Drawing.Point(174, 408);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 57;
			this.btnSave.Text = "書き出し(&E)";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// FOSC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(744, 443);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.btnPlay);
			this.Controls.Add(this.lblGCenter);
			this.Controls.Add(this.lblGMin);
			this.Controls.Add(this.lblGMax);
			this.Controls.Add(this.txtMinPW);
			this.Controls.Add(this.lblMinPW);
			this.Controls.Add(this.txtMaxPW);
			this.Controls.Add(this.lblMaxPW);
			this.Controls.Add(this.lblPWMSpeed2);
			this.Controls.Add(this.txtPWMSpeed);
			this.Controls.Add(this.lblPWMSpeed);
			this.Controls.Add(this.lblPWMDepth2);
			this.Controls.Add(this.txtPWMDepth);
			this.Controls.Add(this.lblPWMDepth);
			this.Controls.Add(this.lblPWidth2);
			this.Controls.Add(this.txtPWidth);
			this.Controls.Add(this.lblPWidth);
			this.Controls.Add(this.cboPitchWidth);
			this.Controls.Add(this.lblPitchWidth);
			this.Controls.Add(this.lblStart2);
			this.Controls.Add(this.txtStart);
			this.Controls.Add(this.lblLength2);
			this.Controls.Add(this.txtLength);
			this.Controls.Add(this.lblVolume2);
			this.Controls.Add(this.lblFreq2);
			this.Controls.Add(this.txtVolume);
			this.Controls.Add(this.txtFreq);
			this.Controls.Add(this.lblStart);
			this.Controls.Add(this.lblLength);
			this.Controls.Add(this.lblVolume);
			this.Controls.Add(this.lblFreq);
			this.Controls.Add(this.lblWaveG);
			this.Controls.Add(this.lblPanG);
			this.Controls.Add(this.lblVolumeG);
			this.Controls.Add(this.lblFilterG);
			this.Controls.Add(this.lblPitchG);
			this.Controls.Add(this.pnlGraph);
			this.Controls.Add(this.cboCalcMode);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cboInputObj);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblSndName);
			this.Controls.Add(this.lblCat);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(760, 480);
			this.Name = "FOSC";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "発音オブジェクトの編集 - Sound Maker2";
			this.Load += new System.EventHandler(this.FOSC_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void FOSC_Load(object sender,System.EventArgs e)
		{
			lblSndName.Text = m_szSndName;
			
			// フォームの初期状態を作る
			txtName.Text = m_cDOSC.m_szName;
			lblCat.Text = m_cDOSC.GetCatName();
			
			// 発音オブジェクト設定
			m_cDSound.DrawOSCCboNoCurrent( cboInputObj, m_cDOSC.m_nID );
			// The combo must be filled before this index is set. Setting it raises
			// SelectedIndexChanged, which maps the position back through m_anCboID and stores the
			// same ID again.
			cboInputObj.SelectedIndex = m_cDSound.GetIndexFromCboID( m_cDOSC.m_nInputObjID );

			// 対して設定
			cboCalcMode.Items.Clear();
			cboCalcMode.Items.Add("加算");
			cboCalcMode.Items.Add("乗算");
			cboCalcMode.Items.Add("歪ませる");
			// The three items above are added in order, so m_nCalcMode must be 0 to 2 (or -1),
			// since the setter rejects other indexes. The change handler writes the same value
			// back.
			cboCalcMode.SelectedIndex = m_cDOSC.m_nCalcMode;

			// ピッチ変化幅の選択肢を書いとく。
			cboPitchWidth.Items.Clear();
			cboPitchWidth.Items.Add("１音");
			cboPitchWidth.Items.Add("２音");
			cboPitchWidth.Items.Add("４音");
			cboPitchWidth.Items.Add("１オクターブ");
			cboPitchWidth.Items.Add("２オクターブ");
			cboPitchWidth.Items.Add("４オクターブ");
			// Seven choices, so m_nPitchWidth is expected to be -1 to 6 when DrawAllOSCParam
			// selects it.
			cboPitchWidth.Items.Add("８オクターブ");

			// コントロールの中に、発音オブジェクトのパラメータデータを書く。
			DrawAllOSCParam();

			// 利用可能かどうか調べて、使用不可なら使用不可にする。
			SetEnabled();

			// 対象とするグラフの初期値と、軸の値を決める。
			if ( m_cDOSC.m_nCat == 4 )
			{
				// Category 4 has its pitch tab disabled by SetEnabled, so it opens on the filter
				// graph with a 0 to 100 axis. Every other category opens on pitch with a -100 to
				// 100 axis.
				m_nSelectedGraph = 1;
				lblGMax.Text = "100";
				lblGMin.Text = "0";
				lblGCenter.Text = "";
			}
			else
			{
				m_nSelectedGraph = 0;
				lblGMax.Text = "100";
				lblGMin.Text = "-100";
				lblGCenter.Text = "0";
			}

			// タブを書く。
			TabDraw();
			
			// マウス制御開始
			m_bMouseButton = false;

			// 止めるボタンを使用不可にする
			btnStop.Enabled = false;

		}

		/// <summary>
		/// Edits are already in m_cDOSC, so closing only dismisses the window.
		/// </summary>
		private void btnClose_Click(object sender,System.EventArgs e)
		{
			Close();
		}

		private void txtName_Leave(object sender,System.EventArgs e)
		{
			// The name is committed only when the box loses focus.
			m_cDOSC.m_szName = txtName.Text;
		}

		private void cboInputObj_SelectedIndexChanged(object sender,System.EventArgs e)
		{
			// m_anCboID is read at the combo position, and the element's text is parsed to get the
			// object ID. This relies on that list being filled in step with the combo items by
			// DrawOSCCboNoCurrent.
			m_cDOSC.m_nInputObjID = int.Parse(m_cDSound.m_anCboID[cboInputObj.SelectedIndex].ToString());
		}

		private void cboCalcMode_SelectedIndexChanged(object sender,System.EventArgs e)
		{
			// The stored index follows the item order set in Load.
			m_cDOSC.m_nCalcMode = cboCalcMode.SelectedIndex;
		}

		#region コントロールの使用可能化

		/// <summary>
		/// Load calls this after DrawAllOSCParam, so clearing a box here overrides the value just
		/// written into it. Categories: 3 enables the pulse-width and PWM boxes, 4 enables the
		/// noise pulse boxes and disables pitch, 4 and 6 disable frequency, and 5 enables the wave
		/// tab. Clearing a box leaves the object's field unchanged.
		/// </summary>
		private void SetEnabled()
		{
			// ピッチ
			if ( m_cDOSC.m_nCat == 4 )
			{
				lblPitchG.Enabled = false;
				lblPitchWidth.Enabled = false;
				cboPitchWidth.Enabled = false;

				// If DrawAllOSCParam selected, for example, index 2, moving to -1 raises
				// SelectedIndexChanged, which stores -1 in m_nPitchWidth.
				cboPitchWidth.SelectedIndex = -1;
			}
			else
			{
				lblPitchG.Enabled = true;
				lblPitchWidth.Enabled = true;
				cboPitchWidth.Enabled = true;
			}
			
			// 波形
			if ( m_cDOSC.m_nCat == 5 )
			{
				lblWaveG.Enabled = true;
			}
			else
			{
				lblWaveG.Enabled = false;
			}

			// 周波数
			switch( m_cDOSC.m_nCat )
			{
				case 4:
				case 6:
					lblFreq.Enabled = false;
					txtFreq.Enabled = false;
					lblFreq2.Enabled = false;

					// A disabled box cannot take focus, so its Leave handler never runs and
					// m_nFreq keeps its value although the box is blank.
					txtFreq.Text = "";
					break;
				default:
					lblFreq.Enabled = true;
					txtFreq.Enabled = true;
					lblFreq2.Enabled = true;
					break;
			}

			// 矩形波
			if ( m_cDOSC.m_nCat == 3 )
			{
				lblPWidth.Enabled = true;
				txtPWidth.Enabled = true;
				lblPWidth2.Enabled = true;

				lblPWMDepth.Enabled = true;
				txtPWMDepth.Enabled = true;
				lblPWMDepth2.Enabled = true;

				lblPWMSpeed.Enabled = true;
				txtPWMSpeed.Enabled = true;
				lblPWMSpeed2.Enabled = true;
			}
			else
			{
				lblPWidth.Enabled = false;
				txtPWidth.Enabled = false;
				lblPWidth2.Enabled = false;

				lblPWMDepth.Enabled = false;
				txtPWMDepth.Enabled = false;
				lblPWMDepth2.Enabled = false;

				lblPWMSpeed.Enabled = false;
				txtPWMSpeed.Enabled = false;
				lblPWMSpeed2.Enabled = false;

				txtPWidth.Text = "";
				txtPWMDepth.Text = "";
				txtPWMSpeed.Text = "";
			}

			// ノイズ
			if ( m_cDOSC.m_nCat == 4 )
			{
				lblMaxPW.Enabled = true;
				txtMaxPW.Enabled = true;
				lblMinPW.Enabled = true;
				txtMinPW.Enabled = true;
			}
			else
			{
				lblMaxPW.Enabled = false;
				txtMaxPW.Enabled = false;
				lblMinPW.Enabled = false;
				txtMinPW.Enabled = false;

				txtMaxPW.Text = "";
				txtMinPW.Text = "";
			}
		}

		#endregion

		#region テキストボックス関係

		//
		// コントロールに、発音オブジェクトのパラメータを書き出す。
		//
		private void DrawAllOSCParam()
		{
			// Every parameter is written regardless of category; SetEnabled blanks the ones that
			// do not apply.
			txtFreq.Text = m_cDOSC.m_nFreq.ToString();
			txtVolume.Text = m_cDOSC.m_nVolume.ToString();
			txtLength.Text = m_cDOSC.m_nLength.ToString();
			txtStart.Text = m_cDOSC.m_nStart.ToString();

			// Raises SelectedIndexChanged, which writes the same index back to m_nPitchWidth.
			cboPitchWidth.SelectedIndex = m_cDOSC.m_nPitchWidth;

			txtPWidth.Text = m_cDOSC.m_nPWidth.ToString();
			txtPWMDepth.Text = m_cDOSC.m_nPWMDepth.ToString();
			txtPWMSpeed.Text = m_cDOSC.m_nPWMSpeed.ToString();
			txtMaxPW.Text = m_cDOSC.m_nMaxPW.ToString();
			txtMinPW.Text = m_cDOSC.m_nMinPW.ToString();
		}

		/// <summary>
		/// Returns the parsed value if it lies in nMin to nMax. Otherwise it shows a warning naming
		/// the field and range, moves focus back to the box, and returns -1. Every caller here uses
		/// nMin of 0 or more, so -1 always means rejected. Example: "0" in the volume box (range 1
		/// to 100) gives -1 and the message shows 1～100; "abc" fails the parse and also gives -1.
		/// </summary>
		private int IntParseText( TextBox txt,int nMin,int nMax,string szName )
		{
			//
			// テキストボックス値の整数値化のためのサブルーチン
			//
			int nValue;

			if ( !int.TryParse( txt.Text,out nValue ) )
			{
				MessageBox.Show(szName + "に、整数の数値以外が入力されました。","発音オブジェクトの編集",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				txt.Focus();
				nValue = -1;
			}
			else
			{
				if ( nValue < nMin || nValue > nMax )
				{
					MessageBox.Show(szName + "には、" + nMin.ToString() + "～" + nMax.ToString() + " の範囲で入力してください。","発音オブジェクトの編集",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					txt.Focus();
					nValue = -1;
				}
			}

			return nValue;
		}

		/// <summary>
		/// Same contract for real numbers; -1 means rejected only when the given range excludes -1.
		/// </summary>
		private double DoubleParseText( TextBox txt,double nMin,double nMax,string szName )
		{
			//
			// テキストボックス値の実数値化のためのサブルーチン
			//
			double nValue;

			if ( !double.TryParse( txt.Text,out nValue ) )
			{
				MessageBox.Show(szName + "に、数値以外が入力されました。","発音オブジェクトの編集",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				txt.Focus();
				nValue = -1;
			}
			else
			{
				if ( nValue < nMin || nValue > nMax )
				{
					MessageBox.Show(szName + "には、" + nMin.ToString() + "～" + nMax.ToString() + " の範囲で入力してください。","発音オブジェクトの編集",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					txt.Focus();
					nValue = -1;
				} 
			}

			return nValue;
		}

		private void txtFreq_Leave(object sender,System.EventArgs e)
		{
			// The result is stored even when it is -1, so bad input leaves -1 in m_nFreq until
			// corrected. Example: 25000 is outside 1 to 20000, so the field becomes -1 and the box
			// is cleared. A valid "0440" is stored as 440 and shown again as "440".
			m_cDOSC.m_nFreq = IntParseText( txtFreq,1,20000,"周波数" );
			if ( m_cDOSC.m_nFreq == -1 )
			{
				txtFreq.Text = "";
			}
			else
			{
				txtFreq.Text = m_cDOSC.m_nFreq.ToString();
			}
		}

		private void txtVolume_Leave(object sender,System.EventArgs e)
		{
			m_cDOSC.m_nVolume = IntParseText( txtVolume,1,100,"音量" );
			if ( m_cDOSC.m_nVolume == -1 )
			{
				txtVolume.Text = "";
			}
			else
			{
				txtVolume.Text = m_cDOSC.m_nVolume.ToString();
			}
		}

		private void txtLength_Leave(object sender,System.EventArgs e)
		{
			m_cDOSC.m_nLength = IntParseText( txtLength,1,10000,"長さ" );
			if ( m_cDOSC.m_nLength == -1 )
			{
				txtLength.Text = "";
			}
			else
			{
				txtLength.Text = m_cDOSC.m_nLength.ToString();
			}
		}

		private void txtStart_Leave(object sender,System.EventArgs e)
		{
			// Start is the only time field that accepts 0.
			m_cDOSC.m_nStart = IntParseText( txtStart,0,9000,"発音開始" );
			if ( m_cDOSC.m_nStart == -1 )
			{
				txtStart.Text = "";
			}
			else
			{
				txtStart.Text = m_cDOSC.m_nStart.ToString();
			}
		}

		private void cboPitchWidth_SelectedIndexChanged(object sender,System.EventArgs e)
		{
			// The position is stored as is, so 0 is the first width choice and -1 means none
			// selected.
			m_cDOSC.m_nPitchWidth = cboPitchWidth.SelectedIndex;
		}

		private void txtPWidth_Leave(object sender,System.EventArgs e)
		{
			m_cDOSC.m_nPWidth = IntParseText( txtPWidth,1,99,"パルス幅" );
			if ( m_cDOSC.m_nPWidth == -1 )
			{
				txtPWidth.Text = "";
			}
			else
			{
				txtPWidth.Text = m_cDOSC.m_nPWidth.ToString();
			}
		}

		private void txtPWMDepth_Leave(object sender,System.EventArgs e)
		{
			// Depth may be 0, unlike pulse width and speed, whose minimum is 1.
			m_cDOSC.m_nPWMDepth = IntParseText( txtPWMDepth,0,50,"PWMデプス" );
			if ( m_cDOSC.m_nPWMDepth == -1 )
			{
				txtPWMDepth.Text = "";
			}
			else
			{
				txtPWMDepth.Text = m_cDOSC.m_nPWMDepth.ToString();
			}
		}

		private void txtPWMSpeed_Leave(object sender,System.EventArgs e)
		{
			m_cDOSC.m_nPWMSpeed = IntParseText( txtPWMSpeed,1,10000,"PWMスピード" );
			if ( m_cDOSC.m_nPWMSpeed == -1 )
			{
				txtPWMSpeed.Text = "";
			}
			else
			{
				txtPWMSpeed.Text = m_cDOSC.m_nPWMSpeed.ToString();
			}
		}

		private void txtMaxPW_Leave(object sender,System.EventArgs e)
		{
			m_cDOSC.m_nMaxPW = IntParseText( txtMaxPW,1,100,"最大パルス幅" );
			if ( m_cDOSC.m_nMaxPW == -1 )
			{
				txtMaxPW.Text = "";
			}
			else
			{
				txtMaxPW.Text = m_cDOSC.m_nMaxPW.ToString();
			}
		}

		private void txtMinPW_Leave(object sender,System.EventArgs e)
		{
			m_cDOSC.m_nMinPW = IntParseText( txtMinPW,1,100,"最小パルス幅" );
			if ( m_cDOSC.m_nMinPW == -1 )
			{
				txtMinPW.Text = "";
			}
			else
			{
				txtMinPW.Text = m_cDOSC.m_nMinPW.ToString();
			}
		}
		#endregion

		#region グラフTAB
		
		/// <summary>
		/// Every tab is reset to normal colors first, so exactly one is highlighted when
		/// m_nSelectedGraph is 0 to 4, and none for any other value.
		/// </summary>
		private void TabDraw()
		{
			//
			// TABを書くサブルーチン
			//

			// 全部通常色に戻す。
			lblPitchG.BackColor = SystemColors.Control;
			lblPitchG.ForeColor = SystemColors.ControlText;
			lblFilterG.BackColor = SystemColors.Control;
			lblFilterG.ForeColor = SystemColors.ControlText;
			lblVolumeG.BackColor = SystemColors.Control;
			lblVolumeG.ForeColor = SystemColors.ControlText;
			lblPanG.BackColor = SystemColors.Control;
			lblPanG.ForeColor = SystemColors.ControlText;
			lblWaveG.BackColor = SystemColors.Control;
			lblWaveG.ForeColor = SystemColors.ControlText;
			
			// 選択されたやつだけは強調表示にする
			switch( m_nSelectedGraph )
			{
				case 0:
					lblPitchG.BackColor = SystemColors.ActiveCaption;
					lblPitchG.ForeColor = SystemColors.ActiveCaptionText;
					break;
				case 1:
					lblFilterG.BackColor = SystemColors.ActiveCaption;
					lblFilterG.ForeColor = SystemColors.ActiveCaptionText;
					break;
				case 2:
					lblVolumeG.BackColor = SystemColors.ActiveCaption;
					lblVolumeG.ForeColor = SystemColors.ActiveCaptionText;
					break;
				case 3:
					lblPanG.BackColor = SystemColors.ActiveCaption;
					lblPanG.ForeColor = SystemColors.ActiveCaptionText;
					break;
				case 4:
					lblWaveG.BackColor = SystemColors.ActiveCaption;
					lblWaveG.ForeColor = SystemColors.ActiveCaptionText;
					break;
			}
		}

		//
		// ピッチタブを強調表示し、グラフも切り替え
		//
		private void lblPitchG_Click(object sender,System.EventArgs e)
		{
			// A disabled label does not receive clicks, so this runs only when SetEnabled left the
			// pitch tab enabled (any category but 4).
			m_nSelectedGraph = 0;
			TabDraw();
			lblGMax.Text = "100";
			lblGMin.Text = "-100";
			lblGCenter.Text = "0";
			// Invalidate queues a Paint, which draws the graph just selected.
			pnlGraph.Invalidate();
		}

		//
		// フィルタタブを強調表示し、グラフも切り替え
		//
		private void lblFilterG_Click(object sender,System.EventArgs e)
		{
			m_nSelectedGraph = 1;
			TabDraw();
			lblGMax.Text = "100";
			lblGMin.Text = "0";
			lblGCenter.Text = "";
			pnlGraph.Invalidate();
		}

		//
		// ボリュームタブを強調表示し、グラフも切り替え
		//
		private void lblVolumeG_Click(object sender,System.EventArgs e)
		{
			m_nSelectedGraph = 2;
			TabDraw();
			lblGMax.Text = "100";
			lblGMin.Text = "0";
			lblGCenter.Text = "";
			pnlGraph.Invalidate();
		}

		//
		// パンタブを強調表示し、グラフも切り替え
		//
		private void lblPanG_Click(object sender,System.EventArgs e)
		{
			m_nSelectedGraph = 3;
			TabDraw();
			// Pan uses letters for the axis: left at the bottom, center in the middle, right at
			// the top.
			lblGMax.Text = "R";
			lblGMin.Text = "L";
			lblGCenter.Text = "C";
			pnlGraph.Invalidate();
		}

		//
		// 波形タブを強調表示し、グラフも切り替え
		//
		private void lblWaveG_Click(object sender,System.EventArgs e)
		{
			// Reachable only for category 5, the only category for which SetEnabled enables this
			// tab.
			m_nSelectedGraph = 4;
			TabDraw();
			lblGMax.Text = "100";
			lblGMin.Text = "-100";
			lblGCenter.Text = "0";
			pnlGraph.Invalidate();
		}

		#endregion

		#region グラフアクション

		private void pnlGraph_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// 描く
			if ( this.WindowState != FormWindowState.Minimized )
			{
				// Drawing is skipped while the form is minimized. Each graph object draws itself
				// onto the panel's Graphics.
				switch( m_nSelectedGraph )
				{
					case 0:
						m_cDOSC.m_cGPitch.DrawGraph( e.Graphics );
						break;
					case 1:
						m_cDOSC.m_cGFilter.DrawGraph( e.Graphics );
						break;
					case 2:
						m_cDOSC.m_cGVolume.DrawGraph( e.Graphics );
						break;
					case 3:
						m_cDOSC.m_cGPan.DrawGraph( e.Graphics );
						break;
					case 4:
						m_cDOSC.m_cGWave.DrawGraph( e.Graphics );
						break;
				}
			}
		}

		private void pnlGraph_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// マウスが押された
			m_bMouseButton = true;
		}

		private void pnlGraph_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// マウスが離された。
			m_bMouseButton = false;
		}

		private void pnlGraph_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// 得られた座標で、グラフを動かす。
			switch( m_nSelectedGraph )
			{
				case 0:
					// Every move is forwarded, pressed or not, with the button state, so the graph
					// object decides what a move without a press means.
					m_cDOSC.m_cGPitch.MouseAct( e.X,e.Y,m_bMouseButton );
					break;
				case 1:
					m_cDOSC.m_cGFilter.MouseAct( e.X,e.Y,m_bMouseButton );
					break;
				case 2:
					m_cDOSC.m_cGVolume.MouseAct( e.X,e.Y,m_bMouseButton );
					break;
				case 3:
					m_cDOSC.m_cGPan.MouseAct( e.X,e.Y,m_bMouseButton );
					break;
				case 4:
					m_cDOSC.m_cGWave.MouseAct( e.X,e.Y,m_bMouseButton );
					break;
			}

			// 描くメッセージを発する。
			if ( m_bMouseButton == true )
			{
				// Repaints only while dragging, so hovering never redraws the panel.
				pnlGraph.Invalidate();
			}
		}

		#endregion

		#region 再生停止

		/// <summary>
		/// MakeSound rebuilds the sound from the object's current fields each time, so edits made
		/// since the last play are heard.
		/// </summary>
		private void btnPlay_Click(object sender,System.EventArgs e)
		{
			//
			// 試しに再生ボタンを押した場合の動き
			//
			unsafe
			{
				// まず音を作る
				m_cDSound.MakeSound();

				// 作った音を再生して辻褄が合えば先に進む。
				// The window handle is passed to Play as a 32-bit int; Stop is enabled only when
				// Play returns true, so a failed start leaves the Play button usable.
				if ( m_cDSound.m_cWave->Play(this.Handle.ToInt32()) )
				{
					// Play is disabled while sound is playing, so it cannot be started twice over
					// the same device.
					btnStop.Enabled = true;
					btnPlay.Enabled = false;
				}
			}

		}

		private void btnStop_Click(object sender,System.EventArgs e)
		{
			//
			// フォーム上にある止めるボタンを押した場合の動き
			//
			unsafe
			{
				// 再生中かどうか判断するのに必要
				if ( m_cDSound.m_cWave->Playing > 0 )
				{
					// The device is reset, which returns the queued header, then the header is
					// unprepared and the device closed, and Playing cleared to 0 so a second stop
					// or a late stop message skips this block.
					Win32.waveOutReset( m_cDSound.m_cWave->m_hWaveOutFirst );
					Win32.waveOutUnprepareHeader( m_cDSound.m_cWave->m_hWaveOutFirst,ref m_cDSound.m_cWave->WaveHdrFirst,sizeof(WAVEHDR) );
					Win32.waveOutClose( m_cDSound.m_cWave->m_hWaveOutFirst );

					m_cDSound.m_cWave->Playing = 0;
				}

				// 再生できるボタンだけ押させるための布石
				btnStop.Enabled = false;
				// The buttons are reset even when nothing was playing, so a stale Stop state is
				// always cleared.
				btnPlay.Enabled = true;
			}
		}

		// メッセージをキャッチして最後だって分かった場合の動き
		protected override void WndProc(ref Message m)
		{
			unsafe
			{
				// The base handler runs first so every message gets default processing; only the
				// device's done message (MM_WOM_DONE) then also closes the wave-out device,
				// mirroring the Stop button.
				base.WndProc(ref m);

				// ストップメッセージを飛ばす。
				if ( m.Msg == Win32.MM_WOM_DONE )
				{
					// 再生中かどうか判断するのに必要
					if ( m_cDSound.m_cWave->Playing > 0 )
					{
						// This runs when the device reports the buffer done and Playing is still
						// set. The header is unprepared, then the device is reset and closed, and
						// Playing is cleared so a later Stop click skips this block.
						Win32.waveOutUnprepareHeader( m_cDSound.m_cWave->m_hWaveOutFirst,ref m_cDSound.m_cWave->WaveHdrFirst,sizeof(WAVEHDR) );
						Win32.waveOutReset( m_cDSound.m_cWave->m_hWaveOutFirst );
						Win32.waveOutClose( m_cDSound.m_cWave->m_hWaveOutFirst );

						m_cDSound.m_cWave->Playing = 0;
					}

					// 再生できるボタンだけ押させるための布石
					btnStop.Enabled = false;
					// The buttons return to the idle state whether or not this message found the
					// device still open.
					btnPlay.Enabled = true;

				}
			}
		}
		#endregion

		#region 書き出し
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			//
			// 書き出しボタンを押した場合の動き
			//
			unsafe
			{
				// まずは音を作る
				m_cDSound.MakeSound();

				// 作った音を保存用のフォームに渡して、保存用のフォームに処理を任せる
				m_FSave.bRegisterd = this.bRegisterd;
				// The save form gets the same wave pointer that MakeSound just filled, so it
				// exports exactly the sound built here.
				m_FSave.m_cWave = m_cDSound.m_cWave;

				// Blocks until the save form closes. A modal form is hidden, not disposed, on
				// close, so the same instance can be shown again and is released in Dispose.
				m_FSave.ShowDialog();
			}
		}
		#endregion
	}
}
