/*
 * Declares a few Office command-bar interop types (two enums, three COM interfaces and a click
 * delegate). Each is tagged with TypeIdentifier, so the runtime treats it as the same type as the
 * Office one with that GUID or scope and name. Every accessor and method is an InternalCall with
 * no managed body, and the runtime forwards it to the COM object. Controls are created through
 * CommandBarControls.Add, whose Type argument takes an MsoControlType value, and a popup reaches
 * its children through CommandBarPopup.Controls.
 */
using Microsoft.Office.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// These numbers are the ones Office uses for document property types, so they must not be
    /// renumbered; for example, a string property is 4.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoDocProperties")]
    public enum MsoDocProperties
    {
        msoPropertyTypeNumber = 1,
        msoPropertyTypeBoolean = 2,
        msoPropertyTypeDate = 3,
        msoPropertyTypeString = 4,
        msoPropertyTypeFloat = 5,
    }
    /// <summary>
    /// Declares only Caption and Visible, and CommandBarPopup inherits both. Caption crosses as a
    /// BSTR in both directions.
    /// </summary>
    [Guid("000C0308-0000-0000-C000-000000000046"), ComImport, TypeIdentifier]
    public interface CommandBarControl : _IMsoOleAccDispObj
    {
        [DispId(1610874883)]
        string Caption
        {
            [DispId(1610874883)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610874883)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }

        [DispId(1610874921)]
        bool Visible
        {
            [DispId(1610874921)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610874921)]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            set;
        }
    }
    [Guid("000C0306-0000-0000-C000-000000000046"), TypeIdentifier, DefaultMember("Item"), ComImport]
    public interface CommandBarControls : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// Every argument is optional and crosses as a VARIANT. An argument left out in C# is
        /// passed as Missing, which Office reads as not supplied. The result is typed as the base
        /// control, so a caller that passes msoControlPopup (10) as Type must cast it to
        /// CommandBarPopup to reach its Controls.
        /// </summary>
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        CommandBarControl Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Type, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Id, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Parameter, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Before, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Temporary);
    }
    [TypeIdentifier, Guid("000C030A-0000-0000-C000-000000000046"), ComImport]
    public interface CommandBarPopup : CommandBarControl
    {
        [DispId(1610940417)]
        CommandBarControls Controls
        {
            [DispId(1610940417)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// These values mirror Office's control type numbers and are handed to CommandBarControls.Add
    /// boxed in its Type argument.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoControlType")]
    public enum MsoControlType
    {
        msoControlCustom = 0,
        msoControlButton = 1,
        msoControlEdit = 2,
        msoControlDropdown = 3,
        msoControlComboBox = 4,
        msoControlButtonDropdown = 5,
        msoControlSplitDropdown = 6,
        msoControlOCXDropdown = 7,
        msoControlGenericDropdown = 8,
        msoControlGraphicDropdown = 9,
        msoControlPopup = 10,
        msoControlGraphicPopup = 11,
        msoControlButtonPopup = 12,
        msoControlSplitButtonPopup = 13,
        msoControlSplitButtonMRUPopup = 14,
        msoControlLabel = 15,
        msoControlExpandingGrid = 16,
        msoControlSplitExpandingGrid = 17,
        msoControlGrid = 18,
        msoControlGauge = 19,
        msoControlGraphicCombo = 20,
        msoControlPane = 21,
        msoControlActiveX = 22,
        msoControlSpinner = 23,
        msoControlLabelEx = 24,
        msoControlWorkPane = 25,
        msoControlAutoCompleteCombo = 26,
    }

    /// <summary>
    /// CancelDefault is passed by reference both in and out, so a handler that sets it to true
    /// hands that value back to Office, which uses it to skip the button's built-in action.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler")]
    public delegate void _CommandBarButtonEvents_ClickEventHandler([In][MarshalAs(UnmanagedType.Interface)] CommandBarButton Ctrl, [In][Out] ref bool CancelDefault);
}
