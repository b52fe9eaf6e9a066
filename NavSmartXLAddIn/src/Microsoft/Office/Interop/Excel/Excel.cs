/*
 * Declares the few Excel interop members used here: a handler for the workbook after-save event, a
 * pivot table's calculated-field collection and a chart object's Chart property. Both interfaces
 * are IDispatch-only, so each call is made late-bound by the DispId on the member, not by its
 * position in the interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WorkbookAfterSaveEventHandler")]
    public delegate void AppEvents_WorkbookAfterSaveEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In] bool Success);
    [Guid("00024420-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport, DefaultMember("_Default"), TypeIdentifier]
    public interface CalculatedFields : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard enumerator id. The custom marshaler wraps the COM IEnumVARIANT
        /// as an IEnumerator, so a foreach loop can walk the fields.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Name and Formula cross as BSTRs. UseStandardFormula is an optional VARIANT and is sent
        /// as missing when the caller leaves it out.
        /// </summary>
        [DispId(181)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PivotField Add([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string Formula, [In][Optional][MarshalAs(UnmanagedType.Struct)] object UseStandardFormula);
    }
    [Guid("000208CF-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport, TypeIdentifier]
    public interface ChartObject
    {
        [DispId(7)]
        Chart Chart
        {
            // The getter returns the chart embedded in this object as an interface pointer.
            [DispId(7)]
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
