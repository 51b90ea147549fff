using System;

namespace Calsaria.Support.Extensions
{
	public static class EnumExtensions
	{
		/// <summary>
		/// <para>Stellt die Description eines Enum Wertes zur verfügung.</para>
		/// <para>Ein enum Wert mit dem Attribut welches die DescriptionAttribute bietet soll.</para>
		/// <para>Beispiel:</para>
		/// <para>__[Description("Das ist ein eigenes Pendel")]OwnPendulum,</para>
		/// </summary>
		public static string Description(this Enum enumValue)
		{
			var type = enumValue.GetType();
			// Combined flags or undefined numbers give a name that matches no field.
			var memInfo = type.GetField(enumValue.ToString());
			var attributes = memInfo?.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
			// Falls back to the name when there is no field or no DescriptionAttribute.
			return attributes?.Length > 0
				? ((System.ComponentModel.DescriptionAttribute)attributes[0]).Description
				: enumValue.ToString();
		}
	}
}
