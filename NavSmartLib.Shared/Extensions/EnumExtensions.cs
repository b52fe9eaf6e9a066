using System;
using System.ComponentModel;
using System.Reflection;

namespace NavSmartLib.Shared.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>The member the text names (any case, or its number), else defaultValue.</summary>
        public static T ToEnum<T>(this string value, T defaultValue = default) where T : struct
        {
            return !string.IsNullOrWhiteSpace(value) && Enum.TryParse(value, true, out T result) ? result : defaultValue;
        }

        /// <summary>The member the text names; throws for a text that names none.</summary>
        public static T ParseEnum<T>(this string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>The member the text names; with throwOnError false, a text that names none gives the default member.</summary>
        public static T ConvertTo<T>(this string value, bool throwOnError) where T : struct
        {
            return throwOnError ? value.ParseEnum<T>() : value.ToEnum<T>();
        }

        /// <summary>The member's [Description], else its name.</summary>
        public static string ToDescription(this Enum value)
        {
            var name = value.ToString();
            var attribute = value.GetType().GetField(name)?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? name;
        }
    }
}
