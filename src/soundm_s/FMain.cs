/*
 * Main window of the sound editor: on load it reads soundm.dat from the working directory if that
 * file exists, lists the sounds and fills cboCat with the names of categories 0 to 5, and on close
 * it always saves. Handlers reach m_cDSounds through lstSound.SelectedIndex, so each change
 * redraws the list with DrawList and reselects, keeping list positions equal to collection
 * indexes. Editing opens FOSC modally on the selected oscillator.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace soundm_s
{
	/// <summary>
	/// The main window: the sounds of soundm.dat and the oscillators of the selected sound.
	/// </summary>
	public class FMain : System.Windows.Forms.Form
	{
		public CDSounds m_cDSounds = new CDSounds();
		public bool bRegisterd;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lstSound;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtSndName;
		private System.Windows.Forms.Button btnAddSound;
		private System.Windows.Forms.Button btnDelSound;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ListBox lstOSC;
		private System.Windows.Forms.ComboBox cboCat;
		private System.Windows.Forms.Button btnAddOSC;
		private System.Windows.Forms.Button btnDelOSC;
		private System.Windows.Forms.Button btnEditOSC;

		public FMain()
		{
			InitializeComponent();
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new FMain());
		}

		#region Windows フォーム デザイナで生成されたコード

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lstSound = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtSndName = new System.Windows.Forms.TextBox();
			this.btnAddSound = new System.Windows.Forms.Button();
			this.btnDelSound = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.lstOSC = new System.Windows.Forms.ListBox();
			this.cboCat = new System.Windows.Forms.ComboBox();
			this.btnAddOSC = new System.Windows.Forms.Button();
			this.btnDelOSC = new System.Windows.Forms.Button();
			this.btnEditOSC = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "サウンド";
			// 
			// lstSound
			// 
			this.lstSound.FormattingEnabled = true;
			this.lstSound.Location = new System.Drawing.Point(12, 24);
			this.lstSound.Name = "lstSound";
			this.lstSound.Size = new System.Drawing.Size(220, 220);
			this.lstSound.TabIndex = 1;
			this.lstSound.SelectedIndexChanged += new System.EventHandler(this.lstSound_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 255);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "サウンド名 :";
			// 
			// txtSndName
			// 
			this.txtSndName.Location = new System.Drawing.Point(78, 252);
			this.txtSndName.Name = "txtSndName";
			this.txtSndName.Size = new System.Drawing.Size(154, 19);
			this.txtSndName.TabIndex = 3;
			this.txtSndName.Leave += new System.EventHandler(this.txtSndName_Leave);
			// 
			// btnAddSound
			// 
			this.btnAddSound.Location = new System.Drawing.Point(12, 280);
			this.btnAddSound.Name = "btnAddSound";
			this.btnAddSound.Size = new System.Drawing.Size(75, 23);
			this.btnAddSound.TabIndex = 4;
			this.btnAddSound.Text = "追加(&A)";
			this.btnAddSound.UseVisualStyleBackColor = true;
			this.btnAddSound.Click += new System.EventHandler(this.btnAddSound_Click);
			// 
			// btnDelSound
			// 
			this.btnDelSound.Location = new System.Drawing.Point(93, 280);
			this.btnDelSound.Name = "btnDelSound";
			this.btnDelSound.Size = new System.Drawing.Size(75, 23);
			this.btnDelSound.TabIndex = 5;
			this.btnDelSound.Text = "削除(&D)";
			this.btnDelSound.UseVisualStyleBackColor = true;
			this.btnDelSound.Click += new System.EventHandler(this.btnDelSound_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(244, 9);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(77, 12);
			this.label3.TabIndex = 6;
			this.label3.Text = "発音オブジェクト";
			// 
			// lstOSC
			// 
			this.lstOSC.FormattingEnabled = true;
			this.lstOSC.Location = new System.Drawing.Point(244, 24);
			this.lstOSC.Name = "lstOSC";
			this.lstOSC.Size = new System.Drawing.Size(237, 220);
			this.lstOSC.TabIndex = 7;
			this.lstOSC.DoubleClick += new System.EventHandler(this.btnEditOSC_Click);
			// 
			// cboCat
			// 
			this.cboCat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCat.FormattingEnabled = true;
			this.cboCat.Location = new System.Drawing.Point(244, 252);
			this.cboCat.Name = "cboCat";
			this.cboCat.Size = new System.Drawing.Size(237, 20);
			this.cboCat.TabIndex = 8;
			// 
			// btnAddOSC
			// 
			this.btnAddOSC.Location = new System.Drawing.Point(244, 280);
			this.btnAddOSC.Name = "btnAddOSC";
			this.btnAddOSC.Size = new System.Drawing.Size(75, 23);
			this.btnAddOSC.TabIndex = 9;
			this.btnAddOSC.Text = "追加(&O)";
			this.btnAddOSC.UseVisualStyleBackColor = true;
			this.btnAddOSC.Click += new System.EventHandler(this.btnAddOSC_Click);
			// 
			// btnDelOSC
			// 
			this.btnDelOSC.Location = new System.Drawing.Point(325, 280);
			this.btnDelOSC.Name = "btnDelOSC";
			this.btnDelOSC.Size = new System.Drawing.Size(75, 23);
			this.btnDelOSC.TabIndex = 10;
			this.btnDelOSC.Text = "削除(&R)";
			this.btnDelOSC.UseVisualStyleBackColor = true;
			this.btnDelOSC.Click += new System.EventHandler(this.btnDelOSC_Click);
			// 
			// btnEditOSC
			// 
			this.btnEditOSC.Location = new System.Drawing.Point(406, 280);
			this.btnEditOSC.Name = "btnEditOSC";
			this.btnEditOSC.Size = new System.Drawing.Size(75, 23);
			this.btnEditOSC.TabIndex = 11;
			this.btnEditOSC.Text = "編集(&E)";
			this.btnEditOSC.UseVisualStyleBackColor = true;
			this.btnEditOSC.Click += new System.EventHandler(this.btnEditOSC_Click);
			// 
			// FMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(493, 315);
			this.Controls.Add(this.btnEditOSC);
			this.Controls.Add(this.btnDelOSC);
			this.Controls.Add(this.btnAddOSC);
			this.Controls.Add(this.cboCat);
			this.Controls.Add(this.lstOSC);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnDelSound);
			this.Controls.Add(this.btnAddSound);
			this.Controls.Add(this.txtSndName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lstSound);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "サウンドの編集";
			this.Load += new System.EventHandler(this.FMain_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FMain_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void FMain_Load(object sender,System.EventArgs e)
		{
			// 前回のデータを読む
			if ( File.Exists(@".\soundm.dat") )
			{
				m_cDSounds.Load();
			}
			m_cDSounds.DrawList( lstSound );

			// 発音オブジェクト種類の選択肢
			CDOSC cDOSC = new CDOSC();
			// Six categories, 0 to 5, are added in order, so a cboCat index is the category number
			// that btnAddOSC_Click passes to AddOSC.
			for ( int i = 0 ; i <= 5 ; i++ )
			{
				cDOSC.m_nCat = i;
				cboCat.Items.Add( cDOSC.GetCatName() );
			}
			cboCat.SelectedIndex = 0;
		}

		private void FMain_FormClosed(object sender,FormClosedEventArgs e)
		{
			m_cDSounds.Save();
		}

		private CDSound GetSelSound()
		{
			if ( lstSound.SelectedIndex < 0 )
			{
				return null;
			}
			return m_cDSounds.GetDSound( lstSound.SelectedIndex );
		}

		#region サウンド

		private void lstSound_SelectedIndexChanged(object sender,System.EventArgs e)
		{
			CDSound cDSound = GetSelSound();

			if ( cDSound == null )
			{
				txtSndName.Text = "";
				lstOSC.Items.Clear();
			}
			else
			{
				txtSndName.Text = cDSound.m_szName;
				cDSound.DrawOSCList( lstOSC );
			}
		}

		private void btnAddSound_Click(object sender,System.EventArgs e)
		{
			int nIndex = m_cDSounds.AddSound();

			m_cDSounds.DrawList( lstSound );
			// Setting the index fires SelectedIndexChanged, which shows the new sound's name and
			// its oscillators.
			lstSound.SelectedIndex = nIndex;
		}

		private void btnDelSound_Click(object sender,System.EventArgs e)
		{
			if ( lstSound.SelectedIndex >= 0 )
			{
				m_cDSounds.DeleteSound( lstSound.SelectedIndex );
				m_cDSounds.DrawList( lstSound );
				// Called directly so the name box and oscillator list match the selection left
				// after the redraw; with nothing selected, both are cleared.
				lstSound_SelectedIndexChanged( sender,e );
			}
		}

		private void txtSndName_Leave(object sender,System.EventArgs e)
		{
			int nIndex = lstSound.SelectedIndex;

			if ( nIndex >= 0 )
			{
				// The name is stored only when focus leaves the box; reselecting nIndex keeps the
				// same sound current after the redraw.
				m_cDSounds.GetDSound( nIndex ).m_szName = txtSndName.Text;
				m_cDSounds.DrawList( lstSound );
				lstSound.SelectedIndex = nIndex;
			}
		}

		#endregion

		#region 発音オブジェクト

		private void btnAddOSC_Click(object sender,System.EventArgs e)
		{
			CDSound cDSound = GetSelSound();

			if ( cDSound != null )
			{
				int nIndex = cDSound.AddOSC( cboCat.SelectedIndex,cboCat.Text );
				cDSound.DrawOSCList( lstOSC );
				lstOSC.SelectedIndex = nIndex;
			}
		}

		private void btnDelOSC_Click(object sender,System.EventArgs e)
		{
			CDSound cDSound = GetSelSound();

			if ( cDSound != null && lstOSC.SelectedIndex >= 0 )
			{
				cDSound.DeleteOSC( lstOSC.SelectedIndex );
				cDSound.DrawOSCList( lstOSC );
			}
		}

		private void btnEditOSC_Click(object sender,System.EventArgs e)
		{
			CDSound cDSound = GetSelSound();
			int nIndex = lstOSC.SelectedIndex;

			if ( cDSound != null && nIndex >= 0 )
			{
				using ( FOSC fOSC = new FOSC() )
				{
					fOSC.m_szSndName = cDSound.m_szName;
					fOSC.m_cDSound = cDSound;
					// The editor gets the oscillator object itself, so its edits land in the sound
					// without anything being copied back.
					fOSC.m_cDOSC = cDSound.GetDOSC( nIndex );
					fOSC.bRegisterd = bRegisterd;
					fOSC.ShowDialog( this );
				}
				// 名前が変わったかもしれないので書き直す
				cDSound.DrawOSCList( lstOSC );
				lstOSC.SelectedIndex = nIndex;
			}
		}

		#endregion
	}
}
