using System;
using System.ComponentModel;
using System.Text;

namespace Calsaria.Support.Units
{
  /// <summary>
  /// Determines how a Unit is printed.
  /// </summary>
  public struct UnitFormatSettings
  {
    private int _leadingDigits;
    private int _trailingDigits;
    private bool _showPostfix;

    /// <summary>
    /// Gets or sets the number of digits before the decimal point. If the
    /// actual number has fewer digits, 0s are padded to the left. This
    /// makes the output position independent.
    /// Cannot have a number lower than 1.
    /// Default: 1
    /// </summary>
    [DefaultValue(1)]
    public int LeadingDigits
    {
      // LeadingDigits is a minimum width: a number with more integer digits is printed in full,
      // not cut.
      get { return _leadingDigits; }
      set { _leadingDigits = Math.Max(1, value); }
    }

    /// <summary>
    /// Gets or sets the number of digits after the decimal point.
    /// Cannot be a negative number.
    /// Default: 2
    /// </summary>
    [DefaultValue(2)]
    public int TrailingDigits
    {
      get { return _trailingDigits; }
      set { _trailingDigits = Math.Max(0, value); }
    }

    [DefaultValue(true)]
    public bool ShowPostfix
    {
      get { return _showPostfix; }
      set { _showPostfix = value; }
    }

    /// <summary>
    /// Converts the number to a string representing the leading digits.
    /// </summary>
    /// <param name="number">The number to convert.</param>
    public string ToLeadingNumbersString(double number)
    {
      // The cast truncates toward zero, so -0.7 prints as "0"; ToNumberString adds the sign back.
      var leadingZeros = $"D{LeadingDigits}";
      return ((long)number).ToString(leadingZeros);
    }

    /// <summary>
    /// Converts the number in magnitude units to a string representing the trailing digits
    /// </summary>
    /// <param name="number">The number to convert. Example: mm</param>
    public string ToTrailingNumbersString(double number)
    {
      var trailingZeros = $"D{TrailingDigits}";
      // Only the absolute fractional part is scaled, e.g. 3.14159 with TrailingDigits 2 gives
      // 0.14159 * 100 = 14.159, rounded to 14, printed "14".
      return ((long)Math.Round((Math.Abs(number) % 1) * Math.Pow(10, TrailingDigits)))
             .ToString(trailingZeros);
    }

    /// <summary>
    /// Converts a number to a string displaying all digits using the specified settings.
    /// </summary>
    /// <param name="number">The number to convert.</param>
    public string ToNumberString(double number)
    {
      // Math.Round accepts at most 15 decimals and throws above that, so larger TrailingDigits
      // skip the pre-rounding.
      if (TrailingDigits <= 15)
        number = Math.Round(number, TrailingDigits);
      // Rounding first keeps a carry in the integer part: 1.999 with two trailing digits becomes
      // 2.00, where the fraction alone would round to 100.
      return (number < 0 && number > -1 ? "-" : "") + ToLeadingNumbersString(number)
             + (TrailingDigits > 0 ? "." + ToTrailingNumbersString(number) : "");
    }

    /// <summary>
    /// Returns the format string using '0' and '.'. Use double.ToString(FormatString)
    /// to get the output string directly.
    /// </summary>
    public string FormatString => GetFormat();

    public UnitFormatSettings(int leadingDigits, int trailingDigits, bool showPostfix)
    {
      // A struct constructor must assign every field before the property setters can run; the
      // setters then apply the clamps.
      _leadingDigits = 0;
      _trailingDigits = 0;
      _showPostfix = true;
      LeadingDigits = leadingDigits;
      TrailingDigits = trailingDigits;
      ShowPostfix = showPostfix;
    }

    public UnitFormatSettings(int leadingDigits, int trailingDigits) : this(leadingDigits, trailingDigits, true)
    {
    }

    public string GetFormat()
    {
      // Capacity is the exact output length: leading zeros, plus trailing zeros and one point when
      // there are any.
      var sb = new StringBuilder(_leadingDigits + _trailingDigits + ((_trailingDigits > 0) ? 1 : 0));
      for (int i = 0; i < _leadingDigits; i++)
      {
        sb.Append('0');
      }

      if (_trailingDigits > 0)
      {
        sb.Append('.');
        for (int i = 0; i < _trailingDigits; i++)
        {
          sb.Append('0');
        }
      }

      return sb.ToString();
    }

  }
}
