using System;
using System.Globalization;

namespace NavSmartLib.Shared.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// The value as filter text that reads back the same in any culture: numbers with a point,
        /// dates as yyyy-MM-dd HH:mm:ss.
        /// </summary>
        public static string ToStringWithFormat(this object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case DateTime date:
                    return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        /// <summary>Whether the type (or the type a Nullable wraps) is a number.</summary>
        public static bool IsNumeric(this Type type)
        {
            switch (Type.GetTypeCode(Nullable.GetUnderlyingType(type) ?? type))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>The number as a Guid (its bytes first, zeros after), so menu items keep their folder id.</summary>
        public static Guid ToGuid(this int value)
        {
            var bytes = new byte[16];
            BitConverter.GetBytes(value).CopyTo(bytes, 0);
            return new Guid(bytes);
        }

        /// <summary>The number ToGuid made the Guid from.</summary>
        public static int FromGuid(this Guid value)
        {
            return BitConverter.ToInt32(value.ToByteArray(), 0);
        }
    }
}
