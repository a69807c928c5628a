/*
 * Contract for painting a control background, sampling colours at (u, v), and signalling resizes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal interface IBackgroundPainter
{
	void DrawBackground(Control control, Graphics g, Rectangle bounds, Point offset);

	Color GetBackColor(float u, float v);

	event EventHandler ContentResized;
}
