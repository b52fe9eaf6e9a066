/*
 * Static predicates used by Must rules: a check against six fixed language codes, an enum-name
 * check and a JSON check.
 */
using System;
using NavSmartLib.Shared.Extensions;

namespace TelleRel.Core.Validators;

public static class CommonValidator
{
    public static bool BeValidLanguage(string language)
    {
        return language.In("TRTR", "ENUS", "FAIR", "ARJO", "RURU", "AZAZ");
    }

    public static bool BeValidEnumValue<TEnum>(string type) where TEnum : struct
    {
        // The candidates are TEnum's declared member names from Enum.GetNames, not its numeric
        // values.
        return type.In(Enum.GetNames(typeof(TEnum)));
    }

    public static bool BeValidJson(string json)
    {
        return json.IsValidJson();
    }
}
