/*
 * Empty ComponentBase subclass with no members and no render output of its own.
 */
using Microsoft.AspNetCore.Components;
using TelleRel.Shared.Layouts;

namespace TelleRel
{
    public class _Imports : ComponentBase
    {
    }
}
