/*
 * Drives the oscillator editor FOSC through its fields, curve tabs and graph mouse handlers. Each
 * test checks the oscillator being edited, m_cDOSC, and which controls are enabled, which depends
 * on the Ui.Editor argument.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using soundm_s;
using Xunit;

public class EditorTests
{
	[Fact]
	public void FieldsWriteTheOscillator()
	{
		using (FOSC f = Ui.Editor(0))
		{
			Assert.Null(Ui.Enter(f, "txtFreq", "880"));
			Assert.Equal(880, f.m_cDOSC.m_nFreq);
			// A refused value such as 10001 returns the caption string, empties the box and sets
			// the field to -1 instead of keeping its old value.
			Assert.Equal("発音オブジェクトの編集", Ui.Enter(f, "txtLength", "10001"));
			Assert.Equal(-1, f.m_cDOSC.m_nLength);
			Assert.Equal("", Ui.Get<TextBox>(f, "txtLength").Text);
			Assert.Equal("発音オブジェクトの編集", Ui.Enter(f, "txtVolume", "loud"));
			Assert.Equal(-1, f.m_cDOSC.m_nVolume);
		}
	}

	[Fact]
	public void ControlsAreEnabledByCategory()
	{
		// With 4, the frequency box and pitch width are off, with pitch width stored as -1; MinPW
		// is on and graph 1 is selected. With 3, PWidth is on instead and graph 0 is selected.
		using (FOSC f = Ui.Editor(4))
		{
			Assert.False(Ui.Get<TextBox>(f, "txtFreq").Enabled);
			Assert.Equal("", Ui.Get<TextBox>(f, "txtFreq").Text);
			Assert.False(Ui.Get<ComboBox>(f, "cboPitchWidth").Enabled);
			Assert.Equal(-1, f.m_cDOSC.m_nPitchWidth);
			Assert.True(Ui.Get<TextBox>(f, "txtMinPW").Enabled);
			Assert.False(Ui.Get<TextBox>(f, "txtPWidth").Enabled);
			Assert.Equal(1, f.m_nSelectedGraph);
		}
		using (FOSC f = Ui.Editor(3))
		{
			Assert.True(Ui.Get<TextBox>(f, "txtPWidth").Enabled);
			Assert.False(Ui.Get<TextBox>(f, "txtMinPW").Enabled);
			Assert.False(Ui.Get<Label>(f, "lblWaveG").Enabled);
			Assert.Equal(0, f.m_nSelectedGraph);
		}
	}

	[Fact]
	public void CurveTabsSelectTheirCurve()
	{
		using (FOSC f = Ui.Editor(0))
		{
			Ui.Call(f, "lblPanG_Click");
			Assert.Equal(3, f.m_nSelectedGraph);
			Assert.Equal("R", Ui.Get<Label>(f, "lblGMax").Text);
			Assert.Equal(SystemColors.ActiveCaption, Ui.Get<Label>(f, "lblPanG").BackColor);
			Assert.Equal(SystemColors.Control, Ui.Get<Label>(f, "lblPitchG").BackColor);
		}
	}

	[Fact]
	public void DraggingTheMouseDrawsAStraightLine()
	{
		using (FOSC f = Ui.Editor(0))
		{
			Ui.Call(f, "lblVolumeG_Click");
			// Press at (0,200), drag to (4,0) and release: y 200 reads as 0 and y 0 as 100, so
			// points 0 to 4 rise by 25 a step. The move with no button held after release draws
			// nothing.
			Ui.Call(f, "pnlGraph_MouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 200, 0));
			Ui.Call(f, "pnlGraph_MouseMove", new MouseEventArgs(MouseButtons.Left, 0, 0, 200, 0));
			Ui.Call(f, "pnlGraph_MouseMove", new MouseEventArgs(MouseButtons.Left, 0, 4, 0, 0));
			Ui.Call(f, "pnlGraph_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, 4, 0, 0));
			Ui.Call(f, "pnlGraph_MouseMove", new MouseEventArgs(MouseButtons.None, 0, 9, 100, 0));
			Assert.Equal(new short[] { 0, 25, 50, 75, 100, 100, 100, 100, 100, 100 }, f.m_cDOSC.m_cGVolume.m_anValues.Take(10));
		}
	}
}
