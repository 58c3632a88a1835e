// Stand-in for the handheld maker's SDK libraries (CHSDKLib, CHSupport, CHTools, ...). ObbevexView's
// files import their namespaces; the one class they call, CHSupport.AnyRadix, is written here, and
// the other namespaces stand here empty.
using System;
using System.Globalization;

namespace CHSDKLib {}
namespace CHTools {}
namespace CHSystem {}
namespace CHCommunications {}
namespace CHMlt {}
namespace CHInfraRed {}

namespace CHSupport
{
	/// <summary>
	/// Formats an integer in any radix from 2 to 36 through the format "Ra" and the radix, e.g.
	/// String.Format(new AnyRadix(), "{0:Ra36}", 46655L) gives "zzz". Other formats are handed on.
	/// </summary>
	public class AnyRadix : ICustomFormatter, IFormatProvider
	{
		private const string Digits = "0123456789abcdefghijklmnopqrstuvwxyz";

		public object GetFormat(Type formatType)
		{
			return (formatType == typeof(ICustomFormatter)) ? this : null;
		}

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			if (format == null || !format.StartsWith("Ra"))
			{
				IFormattable formattable = arg as IFormattable;
				return (formattable != null) ? formattable.ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(arg);
			}

			int radix = int.Parse(format.Substring(2));
			if (radix < 2 || radix > Digits.Length)
				throw new FormatException("Radix must be 2 to 36: " + format);

			long value = Convert.ToInt64(arg);
			bool negative = value < 0;
			string text = "";
			do
			{
				text = Digits[(int)Math.Abs(value % radix)] + text;
				value /= radix;
			} while (value != 0);
			return negative ? "-" + text : text;
		}
	}
}
