using System.Drawing;
using System.Globalization;

internal static class UiFonts
{
    private static Font boldFont;

    public static Font BoldFont
    {
        get
        {
            CreateFonts();
            return boldFont;
        }
    }

    public static bool IsRussian()
    {
        return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru";
    }

    /// <summary>
    /// Makes the shared fonts on first use.
    /// </summary>
    public static void CreateFonts()
    {
        if (boldFont == null)
            boldFont = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
    }

    /// <summary>
    /// Russian text gets a bold font that covers Cyrillic.
    /// </summary>
    public static void SetCyrillicFont()
    {
        if (IsRussian())
            boldFont = new Font("Tahoma", BoldFont.Size, FontStyle.Bold);
    }
}
