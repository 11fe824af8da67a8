/*
 * Makes a sound from one category 2 oscillator of length 100 and exports it through the FSave form
 * to a temporary .wav path. The file is read back to check the header and samples, the 22050 Hz
 * 8-bit mono conversion, and that unregistered use writes no file.
 */
using System.IO;
using System.Windows.Forms;
using soundm_s;
using Xunit;

public class ExportTests
{
	static unsafe CDSound Made()
	{
		CDSound s = new CDSound();
		// Length 100 comes out as 4410 frames at 44100 Hz.
		s.GetDOSC(s.AddOSC(2, "saw")).m_nLength = 100;
		s.MakeSound();
		return s;
	}

	static unsafe string Export(CDSound s, bool registered, params string[] radios)
	{
		string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wav");
		FSave fs = new FSave();
		fs.m_cWave = s.m_cWave;
		fs.bRegisterd = registered;
		fs.Show();
		foreach (string r in radios)
			Ui.Get<RadioButton>(fs, r).Checked = true;
		Ui.Get<TextBox>(fs, "txtFileName").Text = path;
		string caption = Ui.Answer(() => Ui.Call(fs, "btnSave_Click"));
		Assert.Equal(registered ? "サウンドの書き出し" : "シェアウェアについて", caption);
		Ui.Call(fs, "btnClose_Click");
		return path;
	}

	[Fact]
	public unsafe void ExportWritesTheMadeSoundAsWave()
	{
		CDSound s = Made();
		using (BinaryReader r = new BinaryReader(File.OpenRead(Export(s, true))))
		{
			Assert.Equal("RIFF", new string(r.ReadChars(4)));
			// The RIFF size is 36 plus the data bytes: 4410 frames times 4 bytes for two 16-bit
			// channels is 17640, so 17676.
			Assert.Equal(36 + 4410 * 4, r.ReadInt32());
			Assert.Equal("WAVEfmt ", new string(r.ReadChars(8)));
			Assert.Equal(16, r.ReadInt32());
			Assert.Equal(1, r.ReadInt16());
			Assert.Equal(2, r.ReadInt16());
			Assert.Equal(44100, r.ReadInt32());
			Assert.Equal(44100 * 4, r.ReadInt32());
			Assert.Equal(4, r.ReadInt16());
			Assert.Equal(16, r.ReadInt16());
			Assert.Equal("data", new string(r.ReadChars(4)));
			Assert.Equal(4410 * 4, r.ReadInt32());
			for (int i = 0; i < 4410; i++)
			{
				Assert.Equal(NativeWave.GetSample(s.m_cWave, i, 1), r.ReadInt16());
				Assert.Equal(NativeWave.GetSample(s.m_cWave, i, 2), r.ReadInt16());
			}
		}
	}

	[Fact]
	public unsafe void ExportConvertsTo22050Hz8BitMono()
	{
		CDSound s = Made();
		byte[] b = File.ReadAllBytes(Export(s, true, "radSPS22050", "radBPS8Bit", "radC1Ch"));
		// Offset 20 skips RIFF, its size, WAVEfmt and the fmt size; the 24 bytes cover the format
		// fields, then data and its length.
		using (BinaryReader r = new BinaryReader(new MemoryStream(b, 20, 24)))
		{
			Assert.Equal(1, r.ReadInt16());
			Assert.Equal(1, r.ReadInt16());
			Assert.Equal(22050, r.ReadInt32());
			Assert.Equal(22050, r.ReadInt32());
			Assert.Equal(1, r.ReadInt16());
			Assert.Equal(8, r.ReadInt16());
			Assert.Equal("data", new string(r.ReadChars(4)));
			Assert.Equal(2205, r.ReadInt32());
		}
		Assert.Equal(44 + 2205, b.Length);
		for (int i = 0; i < 2205; i++)
			Assert.Equal((NativeWave.GetSample(s.m_cWave, i * 2, 1) >> 8) + 128, b[44 + i]);
	}

	[Fact]
	public void ExportIsRefusedUnregistered()
	{
		Assert.False(File.Exists(Export(Made(), false)));
	}
}
