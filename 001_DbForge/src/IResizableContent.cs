/*
 * Content contract: minimal size, settable painter frame, Fill, and a resize event.
 */
using System;
using System.Drawing;

internal interface IResizableContent
{
	Size MinimalSize { get; }

	IBackgroundPainter Frame { get; set; }

	void Fill();

	event EventHandler ContentResized;
}
