/*
 * Exports a sound to a WAV file in a format the user picks from three groups of radio buttons. The
 * caller supplies the source wave through m_cWave and sets bRegisterd, while the form owns
 * m_cWave2, a native wave block created in the constructor. On Save, the chosen rate, bit depth
 * and channel count format m_cWave2. Source frames are then copied into it, taking every frame,
 * every second or every fourth depending on the rate, and the result is written under the typed
 * name. The sample buffer of m_cWave2 is released before each export, on Close and on Dispose; the
 * block itself is released in Dispose.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace soundm_s;

public class FSave : Form
{
    /// <summary>
    /// Source wave read by Save. It is never assigned in this form, so the owner must point it at a
    /// valid block before Save is clicked, since it is dereferenced without a check.
    /// </summary>
    public unsafe CWave* m_cWave;
    /// <summary>
    /// Output wave owned by this form: created in the constructor, reformatted and refilled on each
    /// export, released in Dispose.
    /// </summary>
    public unsafe CWave* m_cWave2;
    /// <summary>
    /// Set by the caller; while false, Save shows a notice and writes nothing.
    /// </summary>
    public bool bRegisterd;

    private GroupBox grpSamplesPerSec;
    private RadioButton radSPS11025;
    private RadioButton radSPS44100;
    private RadioButton radSPS22050;
    private GroupBox grpBitsPerSample;
    private RadioButton radBPS16Bit;
    private RadioButton radBPS8Bit;
    private GroupBox grpChannels;
    private RadioButton radC2Ch;
    private RadioButton radC1Ch;
    private TextBox txtFileName;
    private Button btnBrowse;
    private Button btnSave;
    private Button btnClose;
    private Label label1;
    private SaveFileDialog dlgSave;
    private System.ComponentModel.Container components;

    public unsafe FSave()
    {
        InitializeComponent();
        // lpWave, the sample data handle, must start at zero, because close and save free it
        // whenever it is nonzero.
        m_cWave2 = (CWave*)NativeWave.New(sizeof(CWave));
        // If New returns null the field stays null, which Dispose checks before touching it.
        if (m_cWave2 != null)
        {
            m_cWave2->lpWave = 0;
        }
    }

    private void DisposeComponents()
    {
        if (components != null)
        {
            components.Dispose();
        }
    }

    private void InitializeComponent()
    {
        grpSamplesPerSec = new GroupBox();
        radSPS44100 = new RadioButton();
        radSPS22050 = new RadioButton();
        radSPS11025 = new RadioButton();
        grpBitsPerSample = new GroupBox();
        radBPS16Bit = new RadioButton();
        radBPS8Bit = new RadioButton();
        grpChannels = new GroupBox();
        radC2Ch = new RadioButton();
        radC1Ch = new RadioButton();
        txtFileName = new TextBox();
        btnBrowse = new Button();
        btnSave = new Button();
        btnClose = new Button();
        label1 = new Label();
        dlgSave = new SaveFileDialog();
        grpSamplesPerSec.SuspendLayout();
        grpBitsPerSample.SuspendLayout();
        grpChannels.SuspendLayout();
        SuspendLayout();
        grpSamplesPerSec.Controls.Add(radSPS44100);
        grpSamplesPerSec.Controls.Add(radSPS22050);
        grpSamplesPerSec.Controls.Add(radSPS11025);
        grpSamplesPerSec.Location = new Point(12, 12);
        grpSamplesPerSec.Name = "grpSamplesPerSec";
        grpSamplesPerSec.Size = new Size(139, 91);
        grpSamplesPerSec.TabIndex = 0;
        grpSamplesPerSec.TabStop = false;
        grpSamplesPerSec.Text = "サンプリング周波数";
        radSPS44100.AutoSize = true;
        radSPS44100.Location = new Point(6, 62);
        radSPS44100.Name = "radSPS44100";
        radSPS44100.Size = new Size(66, 16);
        radSPS44100.TabIndex = 2;
        radSPS44100.TabStop = true;
        radSPS44100.Text = "44100Hz";
        radSPS44100.UseVisualStyleBackColor = true;
        radSPS22050.AutoSize = true;
        radSPS22050.Location = new Point(6, 40);
        radSPS22050.Name = "radSPS22050";
        radSPS22050.Size = new Size(66, 16);
        radSPS22050.TabIndex = 1;
        radSPS22050.TabStop = true;
        radSPS22050.Text = "22050Hz";
        radSPS22050.UseVisualStyleBackColor = true;
        radSPS11025.AutoSize = true;
        radSPS11025.Location = new Point(6, 18);
        radSPS11025.Name = "radSPS11025";
        radSPS11025.Size = new Size(66, 16);
        radSPS11025.TabIndex = 0;
        radSPS11025.TabStop = true;
        radSPS11025.Text = "11025Hz";
        radSPS11025.UseVisualStyleBackColor = true;
        grpBitsPerSample.Controls.Add(radBPS16Bit);
        grpBitsPerSample.Controls.Add(radBPS8Bit);
        grpBitsPerSample.Location = new Point(157, 12);
        grpBitsPerSample.Name = "grpBitsPerSample";
        grpBitsPerSample.Size = new Size(82, 91);
        grpBitsPerSample.TabIndex = 1;
        grpBitsPerSample.TabStop = false;
        grpBitsPerSample.Text = "ビット数";
        radBPS16Bit.AutoSize = true;
        radBPS16Bit.Location = new Point(7, 40);
        radBPS16Bit.Name = "radBPS16Bit";
        radBPS16Bit.Size = new Size(50, 16);
        radBPS16Bit.TabIndex = 1;
        radBPS16Bit.TabStop = true;
        radBPS16Bit.Text = "16Bit";
        radBPS16Bit.UseVisualStyleBackColor = true;
        radBPS8Bit.AutoSize = true;
        radBPS8Bit.Location = new Point(7, 18);
        radBPS8Bit.Name = "radBPS8Bit";
        radBPS8Bit.Size = new Size(44, 16);
        radBPS8Bit.TabIndex = 0;
        radBPS8Bit.TabStop = true;
        radBPS8Bit.Text = "8Bit";
        radBPS8Bit.UseVisualStyleBackColor = true;
        grpChannels.Controls.Add(radC2Ch);
        grpChannels.Controls.Add(radC1Ch);
        grpChannels.Location = new Point(246, 13);
        grpChannels.Name = "grpChannels";
        grpChannels.Size = new Size(116, 90);
        grpChannels.TabIndex = 2;
        grpChannels.TabStop = false;
        grpChannels.Text = "チャンネル数";
        radC2Ch.AutoSize = true;
        radC2Ch.Location = new Point(6, 39);
        radC2Ch.Name = "radC2Ch";
        radC2Ch.Size = new Size(89, 16);
        radC2Ch.TabIndex = 1;
        radC2Ch.TabStop = true;
        radC2Ch.Text = "2ch (ステレオ)";
        radC2Ch.UseVisualStyleBackColor = true;
        radC1Ch.AutoSize = true;
        radC1Ch.Location = new Point(6, 18);
        radC1Ch.Name = "radC1Ch";
        radC1Ch.Size = new Size(88, 16);
        radC1Ch.TabIndex = 0;
        radC1Ch.TabStop = true;
        radC1Ch.Text = "1ch (モノラル)";
        radC1Ch.UseVisualStyleBackColor = true;
        txtFileName.Location = new Point(12, 121);
        txtFileName.Name = "txtFileName";
        txtFileName.Size = new Size(350, 19);
        txtFileName.TabIndex = 3;
        btnBrowse.Location = new Point(368, 119);
        btnBrowse.Name = "btnBrowse";
        btnBrowse.Size = new Size(75, 23);
        btnBrowse.TabIndex = 4;
        btnBrowse.Text = "参照(&B)";
        btnBrowse.UseVisualStyleBackColor = true;
        btnBrowse.Click += btnBrowse_Click;
        btnSave.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        btnSave.Location = new Point(12, 156);
        btnSave.Name = "btnSave";
        btnSave.Size = new Size(75, 23);
        btnSave.TabIndex = 5;
        btnSave.Text = "書き出し(&E)";
        btnSave.UseVisualStyleBackColor = true;
        btnSave.Click += btnSave_Click;
        btnClose.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        btnClose.Location = new Point(368, 156);
        btnClose.Name = "btnClose";
        btnClose.Size = new Size(75, 23);
        btnClose.TabIndex = 6;
        btnClose.Text = "閉じる(&X)";
        btnClose.UseVisualStyleBackColor = true;
        btnClose.Click += btnClose_Click;
        label1.AutoSize = true;
        label1.Location = new Point(12, 106);
        label1.Name = "label1";
        label1.Size = new Size(51, 12);
        label1.TabIndex = 7;
        label1.Text = "ファイル名";
        AutoScaleDimensions = new SizeF(6f, 12f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(451, 191);
        Controls.Add(label1);
        Controls.Add(btnClose);
        Controls.Add(btnSave);
        Controls.Add(btnBrowse);
        Controls.Add(txtFileName);
        Controls.Add(grpChannels);
        Controls.Add(grpBitsPerSample);
        Controls.Add(grpSamplesPerSec);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FSave";
        StartPosition = FormStartPosition.CenterParent;
        Text = "サウンドの書き出し";
        Load += FSave_Load;
        grpSamplesPerSec.ResumeLayout(false);
        grpSamplesPerSec.PerformLayout();
        grpBitsPerSample.ResumeLayout(false);
        grpBitsPerSample.PerformLayout();
        grpChannels.ResumeLayout(false);
        grpChannels.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Checks one button in each group (44100Hz, 16Bit, 2ch), so each group has a selection when
    /// Save reads them.
    /// </summary>
    private void FSave_Load(object sender, EventArgs e)
    {
        radSPS11025.Checked = false;
        radSPS22050.Checked = false;
        radSPS44100.Checked = true;
        radBPS8Bit.Checked = false;
        radBPS16Bit.Checked = true;
        radC1Ch.Checked = false;
        radC2Ch.Checked = true;
    }

    /// <summary>
    /// Zeroing the handle after freeing it keeps a later Save, which frees only nonzero handles,
    /// from freeing it twice.
    /// </summary>
    private unsafe void btnClose_Click(object sender, EventArgs e)
    {
        uint buffer = m_cWave2->lpWave;
        if (buffer != 0)
        {
            NativeWave.Free(buffer);
            m_cWave2->lpWave = 0;
        }

        Close();
    }

    private void btnBrowse_Click(object sender, EventArgs e)
    {
        dlgSave.Filter = "非圧縮PCMファイル(*.wav)|*.wav";
        dlgSave.Title = "書き出しファイル名";
        // Only a name chosen with OK replaces the typed one; Cancel leaves it as it was.
        if (dlgSave.ShowDialog() == DialogResult.OK)
        {
            txtFileName.Text = dlgSave.FileName;
        }
    }

    private unsafe void btnSave_Click(object sender, EventArgs e)
    {
        if (!bRegisterd)
        {
            MessageBox.Show("本ソフトウェアはシェアウェアです。送金するまでは書き出しできません。", "シェアウェアについて", MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
        }
        else
        {
            // A blank or whitespace-only name does nothing and shows no message.
            if (txtFileName.Text.Trim() != "")
            {
                // Each of these values stays 0 only if no button in its group is checked, which
                // Load prevents.
                int samplesPerSec = 0;
                if (radSPS11025.Checked)
                {
                    samplesPerSec = 11025;
                }
                else if (radSPS22050.Checked)
                {
                    samplesPerSec = 22050;
                }
                else if (radSPS44100.Checked)
                {
                    samplesPerSec = 44100;
                }

                int bitsPerSample = 0;
                if (radBPS8Bit.Checked)
                {
                    bitsPerSample = 8;
                }
                else if (radBPS16Bit.Checked)
                {
                    bitsPerSample = 16;
                }

                int channels = 0;
                if (radC1Ch.Checked)
                {
                    channels = 1;
                }
                else if (radC2Ch.Checked)
                {
                    channels = 2;
                }

                // The previous export's buffer is freed before Format formats the block again, so
                // repeated exports do not hold on to old data.
                uint buffer = m_cWave2->lpWave;
                if (buffer != 0)
                {
                    NativeWave.Free(buffer);
                    m_cWave2->lpWave = 0;
                }

                NativeWave.Format(m_cWave2, (uint)samplesPerSec, (ushort)bitsPerSample, (ushort)channels);
                // The rate sets the step through source frames: 44100 copies every frame, 22050
                // every second frame, and any other rate, such as 11025, every fourth. The output
                // length is the source frame count divided by that step.
                switch (samplesPerSec)
                {
                    case 44100:
                    {
                        // Frame count is the source byte count divided by its block align; e.g.
                        // 1,764,000 bytes / 4 = 441,000 frames. A zero block align throws
                        // DivideByZeroException.
                        NativeWave.Alloc(m_cWave2, (int)(m_cWave->dwDataSize / m_cWave->nBlockAlign));
                        int index = 0;
                        while (index < (int)(m_cWave->dwDataSize / m_cWave->nBlockAlign))
                        {
                            // Channels 1 and 2 are both copied for every frame, whatever channel
                            // count was chosen.
                            NativeWave.SetSample(m_cWave2, (uint)index, NativeWave.GetSample(m_cWave, index, 1), 1);
                            NativeWave.SetSample(m_cWave2, (uint)index, NativeWave.GetSample(m_cWave, index, 2), 2);
                            index++;
                        }

                        break;
                    }
                    case 22050:
                    {
                        // Integer division drops a leftover odd frame. For example, 441,001 source
                        // frames give 220,500 output frames, read from source frames 0, 2, …,
                        // 440,998.
                        NativeWave.Alloc(m_cWave2, (int)(m_cWave->dwDataSize / m_cWave->nBlockAlign) / 2);
                        int index = 0;
                        int sourceIndex = 0;
                        while (index < (int)(m_cWave->dwDataSize / m_cWave->nBlockAlign) / 2)
                        {
                            NativeWave.SetSample(m_cWave2, (uint)index, NativeWave.GetSample(m_cWave, sourceIndex, 1), 1);
                            NativeWave.SetSample(m_cWave2, (uint)index, NativeWave.GetSample(m_cWave, sourceIndex, 2), 2);
                            index++;
                            sourceIndex += 2;
                        }

                        break;
                    }
                    default:
                    {
                        // With 441,000 source frames this allocates 110,250 frames and reads
                        // source frames 0, 4, 8, …, 440,996.
                        NativeWave.Alloc(m_cWave2, (int)(m_cWave->dwDataSize / m_cWave->nBlockAlign) / 4);
                        int index = 0;
                        int sourceIndex = 0;
                        while (index < (int)(m_cWave->dwDataSize / m_cWave->nBlockAlign) / 4)
                        {
                            NativeWave.SetSample(m_cWave2, (uint)index, NativeWave.GetSample(m_cWave, sourceIndex, 1), 1);
                            NativeWave.SetSample(m_cWave2, (uint)index, NativeWave.GetSample(m_cWave, sourceIndex, 2), 2);
                            index++;
                            sourceIndex += 4;
                        }

                        break;
                    }
                }

                // The name is passed as an ANSI string, so characters outside the system code page
                // are lost. The HGlobal block is freed once the file is written.
                IntPtr intPtr = Marshal.StringToHGlobalAnsi(txtFileName.Text);
                NativeWave.Write(m_cWave2, (sbyte*)intPtr);
                Marshal.FreeHGlobal(intPtr);
                MessageBox.Show("書き出し処理が完了しました。", "サウンドの書き出し", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }

    protected override unsafe void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The wave block and the buffer of the last export go with the form.
            if (m_cWave2 != null)
            {
                // The sample buffer is freed first, since it is reached through the block. The
                // block itself is then released and the pointer nulled, so a repeated Dispose
                // skips this step.
                NativeWave.Free(m_cWave2->lpWave);
                Marshal.FreeHGlobal((IntPtr)m_cWave2);
                m_cWave2 = null;
            }

            // The finally runs base.Dispose(true) even if component disposal throws, and the
            // return keeps base.Dispose(false) below from also running.
            try
            {
                DisposeComponents();
                return;
            }
            finally
            {
                base.Dispose(true);
            }
        }

        base.Dispose(false);
    }
}
