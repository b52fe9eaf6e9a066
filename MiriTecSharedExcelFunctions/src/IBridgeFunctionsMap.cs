/*
 * Maps function names to method names through a string-keyed dictionary.
 */
using System.Collections.Generic;

namespace MiriTec.Shared.ExcelFunctions;

public interface IBridgeFunctionsMap
{
    Dictionary<string, string> Functions { get; }
    string GetMethodName(string functionName);
}
