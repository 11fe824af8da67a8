/*
 * Holds a 480-column curve of short values between m_nMin and m_nMax, draws it over a grid in a
 * 480 by 200 pixel area, redraws it from mouse drags, and writes or reads it as 480 text lines.
 * DrawGraph and MouseAct use inverse linear maps between value and height.
 */
using System.Drawing;
using System.Windows.Forms;
using System.IO;

public class CDGraph
{
	public int	m_nMin, m_nMax;
	public int	m_nLineIntervalY;
	public int	m_nLineIntervalX;
	/// <summary>
	/// One value per pixel column; DrawGraph, ResetValue, Save and Load all assume exactly 480
	/// entries.
	/// </summary>
	public short[]	m_anValues = new short[480];
	protected int		m_nPrevT;
	protected int		m_nPrevV;
	protected bool	m_bButton;

	public CDGraph()
	{
		m_bButton = false;
	}

	public void DrawGraph(Graphics g)
	{
		int	nLineValue;
		int	nYPos;
		int	t,i;

		g.FillRectangle(Brushes.DarkBlue,0,0,480,200);

		nLineValue = m_nMin;
		while (nLineValue < m_nMax){
			nYPos = (m_nMin - nLineValue) * 200 / (m_nMax - m_nMin) + 200;
			using (Pen pen = new Pen(Color.Blue)){
				g.DrawLine(pen,0,nYPos,480,nYPos);
			}
			nLineValue += m_nLineIntervalY;
		}

		t = 0;
		do{
			using (Pen pen = new Pen(Color.Blue)){
				g.DrawLine(pen,t,0,t,200);
			}
			t += m_nLineIntervalX;
		} while (t < 480);
		// zero line
		if (m_nMin < 0){
			if (0 < m_nMax){
				nYPos = m_nMin * 200 / (m_nMax - m_nMin) + 200;
				using (Pen pen = new Pen(Color.Cyan)){
					g.DrawLine(pen,0,nYPos,480,nYPos);
				}
			}
		}

		using (Pen pen = new Pen(Color.Cyan)){
			g.DrawRectangle(pen,0,0,480,200);
		}

		int		nPrevTime = -1;
		int		nPrevYPos = -1;

		for (i = 0 ; i < 480 ; i++){
			// Maps m_nMin to y 200 at the bottom and m_nMax to y 0; with -100..100, a value of 50
			// gives (-150)*200/200+200 = 50.
			nYPos = ((m_nMin - m_anValues[i]) * 200) / (m_nMax - m_nMin) + 200;
			if (i == 0)	{
				using (Pen pen = new Pen(Color.Yellow)){
					g.DrawLine(pen,0,nYPos,0,nYPos);
				}
			}else{
				using (Pen pen = new Pen(Color.Yellow)){
					g.DrawLine(pen,nPrevTime,nPrevYPos,i,nYPos);
				}
			}
			nPrevTime = i;
			nPrevYPos = nYPos;
		}
	}

	public void ResetValue(short nValue)
	{
		int	t;

		for (t = 0 ; t < 480 ; t++){
			m_anValues[t] = nValue;
		}
	}

	public void MouseAct(int X,int Y,bool bMouseButton)
	{
		int		i;
		int		nGraphValue;

		if ((bMouseButton) && (0 <= X) && (X <= 479)) {
			if (Y < 0){
				Y = 0;
			}else if (Y > 200) {
				Y = 200;
			}

			// Inverse of the drawing map: with -100..100, Y 50 gives 200*150/200-100 = 50.
			nGraphValue = (m_nMax - m_nMin) * (200 - Y) / 200 + m_nMin;

			// On a fresh press the stroke starts at this point, so only the single column X is
			// written.
			if (!m_bButton) {
				m_nPrevT = X;
				m_nPrevV = nGraphValue;
			}

			// Fills every column between the last and current X so a fast drag leaves no gaps;
			// from T 10 V 0 to X 14 V 40, column 12 gets 40*2/4 = 20.
			if (m_nPrevT < X) {
				for (i = m_nPrevT ; i <= X; i++){
					m_anValues[i] = (short)((nGraphValue - m_nPrevV) * (i - m_nPrevT) / (X - m_nPrevT) + m_nPrevV);
				}
			}else if (m_nPrevT > X) {
				for (i = m_nPrevT ; i >= X; i--){
					m_anValues[i] = (short)((nGraphValue - m_nPrevV) * (m_nPrevT - i) / (m_nPrevT - X) + m_nPrevV);
				}
			}else{
				m_anValues[X] = (short)nGraphValue;
			}

			m_nPrevT = X;
			m_nPrevV = nGraphValue;
		}
		m_bButton = bMouseButton;
	}

	public void Save(StreamWriter sw)
	{
		int		t;

		for (t = 0 ; t < 480 ; t++){
			sw.WriteLine(m_anValues[t]);
		}
	}

	public void Load(StreamReader sr)
	{
		int		t;

		for (t = 0 ; t < 480 ; t++){
			m_anValues[t] = short.Parse(sr.ReadLine());
		}
	}
}
