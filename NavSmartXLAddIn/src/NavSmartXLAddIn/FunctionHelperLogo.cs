/*
 * Holds an empty FunctionHelperLogo class with no members or behaviour.
 */
namespace NavSmartXLAddIn
{
    public class FunctionHelperLogo
    {
    }
}
