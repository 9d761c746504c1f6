/*
 * Encodes a string as UTF-8 bytes; a null string throws.
 */
using System.Text;

namespace QuariNex.Platform.Common
{
	public static class StringExtension
	{
		public static byte[] ToByteArray(this string stringvalue)
		{
			return Encoding.UTF8.GetBytes(stringvalue);
		}

		public static string ConvertToString(this byte[] bytes)
		{
			return Encoding.UTF8.GetString(bytes);
		}
	}
}
