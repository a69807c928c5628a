/*
 * Ignores the format string and argument and always returns its two stored integers inserted into
 * a localized template. GetFormat returns this object for any requested type.
 */
using System;
using System.Globalization;

internal sealed class PairFormatter : IFormatProvider, ICustomFormatter
{
  private int first;
  private int second;

  public PairFormatter(int first, int second)
  {
    this.first = first;
    this.second = second;
  }

  public object GetFormat(Type type)
  {
    return this;
  }

  public string Format(string format, object arg, IFormatProvider formatProvider)
  {
    return string.Format(Devart.Shell.ServiceManager.CultureInfo, StartupSplashForm.GetLocalizedString("??"), this.first, this.second);
  }

  internal static Type ResourceType = typeof (Devart.DbForge.Resources2);
}
