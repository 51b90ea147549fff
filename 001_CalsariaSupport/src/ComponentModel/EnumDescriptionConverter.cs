/*
 * Lets type-descriptor callers show an enum value as its Description text; any other conversion
 * target is handed to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using Calsaria.Support.Extensions;

namespace Calsaria.Support.ComponentModel
{
  internal class EnumDescriptionConverter : TypeConverter
  {


    #region Methods

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return destinationType == typeof ( string );
    }

    public override object ConvertTo
      ( ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType )
    {
      // The value is cast to Enum, so a non-enum value throws InvalidCastException here rather
      // than falling back to the base conversion.
      if ( destinationType == typeof ( string ) )
      {
        // Get the description of the value and return to grid.

        return ( (Enum)value ).Description ();
      }

      // Pass along to default behavior.

      return base.ConvertTo ( context, culture, value, destinationType );
    }

    #endregion
  }

}
