// Stand-in for the two DevExpress controls that the studio uses (not the real library): a button and a
// progress bar that paints its bar and, with ShowTitle, its position through DisplayFormat.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        Flat,
        UltraFlat,
        Style3D,
        Office2003,
        Skin
    }

    public sealed class UserLookAndFeel
    {
        public LookAndFeelStyle Style;
        public bool UseDefaultLookAndFeel = true;
        public bool UseWindowsXPTheme;
    }
}

namespace DevExpress.Utils
{
    public enum FormatType
    {
        None,
        Numeric,
        DateTime,
        Custom
    }

    public sealed class FormatInfo
    {
        public FormatType FormatType;
        public IFormatProvider Format;

        public string GetDisplayText(object value)
        {
            ICustomFormatter formatter = Format == null ? null : Format.GetFormat(typeof(ICustomFormatter)) as ICustomFormatter;
            if (FormatType == FormatType.Custom && formatter != null)
                return formatter.Format(null, value, Format);
            return Convert.ToString(value, Format);
        }
    }

    public sealed class AppearanceOptions
    {
        public bool UseBackColor;
        public bool UseForeColor;
    }

    public sealed class AppearanceObject
    {
        public Color BackColor;
        public Color ForeColor;
        public readonly AppearanceOptions Options = new AppearanceOptions();
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ProgressViewStyle
    {
        Solid,
        Broken
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// In this stub SimpleButton derives from the WinForms Button. The DevExpress SimpleButton
    /// derives from its own BaseButton instead.
    /// </summary>
    public class SimpleButton : Button
    {
    }

    public sealed class RepositoryItemProgressBar : ISupportInitialize
    {
        public int Minimum;
        public int Maximum = 100;
        public Color StartColor = SystemColors.Highlight;
        public Color EndColor = SystemColors.Highlight;
        public ProgressViewStyle ProgressViewStyle;
        public bool ShowTitle;
        public bool ReadOnly;
        public readonly UserLookAndFeel LookAndFeel = new UserLookAndFeel();
        public readonly AppearanceObject Appearance = new AppearanceObject();
        public readonly FormatInfo DisplayFormat = new FormatInfo();
        public readonly FormatInfo EditFormat = new FormatInfo();

        /// <summary>
        /// These bodies are empty in this stub. In DevExpress, BeginInit and EndInit on a
        /// repository item hold back its change handling until initialization ends.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ProgressBarControl : Control
    {
        private readonly RepositoryItemProgressBar properties = new RepositoryItemProgressBar();
        private int position;

        public ProgressBarControl()
        {
            DoubleBuffered = true;
        }

        public RepositoryItemProgressBar Properties
        {
            get { return properties; }
        }

        public int Position
        {
            get { return position; }
            set { position = Math.Max(properties.Minimum, Math.Min(properties.Maximum, value)); Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            using (Brush back = new SolidBrush(properties.Appearance.Options.UseBackColor ? properties.Appearance.BackColor : BackColor))
                e.Graphics.FillRectangle(back, bounds);
            int range = properties.Maximum - properties.Minimum;
            int width = range <= 0 ? 0 : (bounds.Width - 2) * (position - properties.Minimum) / range;
            if (width > 0)
            {
                using (Brush bar = new LinearGradientBrush(bounds, properties.StartColor, properties.EndColor, LinearGradientMode.Horizontal))
                {
                    int step = properties.ProgressViewStyle == ProgressViewStyle.Broken ? 10 : width;
                    for (int x = 0; x < width; x += step)
                        e.Graphics.FillRectangle(bar, 1 + x, 1, Math.Min(step - (step < width ? 2 : 0), width - x), bounds.Height - 2);
                }
            }
            ControlPaint.DrawBorder(e.Graphics, bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            if (properties.ShowTitle)
                TextRenderer.DrawText(e.Graphics, properties.DisplayFormat.GetDisplayText(position), Font, bounds,
                    properties.Appearance.Options.UseForeColor ? properties.Appearance.ForeColor : ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
