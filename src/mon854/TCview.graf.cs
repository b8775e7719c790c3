/*
 * Draws the table as a blue polyline of attenuation code against temperature code, with a red
 * 5-pixel marker on every point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
//------------------------------------------------
namespace monitor854
{
	public partial class TCview
	{
//------------------------------------------------ compensation vs temperature, codes 0..1023 on both axes
		void graf_Paint(object sender, PaintEventArgs e)
		{
			int w = graf.Width - 1;
			int h = graf.Height - 1;
			Point[] pts = new Point[rows];
			for (int i = 0; i < rows; i++)
			{
				// Codes 0..1023 scale to the panel with Y flipped, so code 1023 lands at y = 0.
				pts[i] = new Point(listView1.gettempcode(i) * w / 1023, h - listView1.getattncode(i) * h / 1023);
			}
			e.Graphics.DrawLines(Pens.Blue, pts);
			foreach (Point p in pts)
			{
				e.Graphics.FillRectangle(Brushes.Red, p.X - 2, p.Y - 2, 5, 5);
			}
		}
	}
}
