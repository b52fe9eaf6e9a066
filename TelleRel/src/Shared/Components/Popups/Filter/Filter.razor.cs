/*
 * Renders a filter popup with two tabs. The first holds a multi-select per pivot field beside
 * read-only lists of the row, column, data and filter fields. The second is an editable grid where
 * each row holds an operator and up to two values. All state and handlers live on FilterBase:
 * rendering reads that state, routes control events back to its handlers, and fills
 * SelectedPivotItems so each pivot field has an entry before its selector draws. ActiveTabIndex
 * drives the tab strip and also picks the body through a switch, and each grid row's IsInEditMode
 * and Filter decide which editors appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using NavSmartLib.Shared;
using NavSmartLib.Shared.Enums;
using MiriTec.Shared.Constants;
using TelleRel.Core.AppConstants;
using TelleRel.Shared.Components.Popups.Filter.Data;
using TelleRel.Shared.Components.Popups.Filter.Model;

namespace TelleRel.Shared.Components.Popups.Filter
{
    /// <summary>
    /// Supplies only the render tree. Every property, list and handler it touches is inherited from
    /// FilterBase, including Visible, ActiveTabIndex, GridData, SelectedPivotItems and the click
    /// and change handlers, so what a control does when used is decided there.
    /// </summary>
    public class Filter : FilterBase
    {
        /// <summary>
        /// Rebuilds the whole popup on every render. The integer passed first to each builder call
        /// is a sequence number that Blazor's diff uses to pair old and new frames between renders.
        /// These numbers increase in source order and stay fixed. Inside the foreach loops the same
        /// numbers repeat for each item, because a loop body is one set of frames drawn several
        /// times. Renumbering or reordering them changes how the diff matches frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // DxPopup is the root component. The nav-popup-filter class set on it is what the
            // footer-height rule in the style block at the end targets.
            __builder.OpenComponent<DevExpress.Blazor.DxPopup>(0);
            __builder.AddAttribute(1, "CssClass", "nav-popup-filter");
            __builder.AddAttribute(2, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Visible));
            // Two-way binding for Visible. When the popup reports a visibility change, for example
            // when it hides itself, the callback writes the new value back to Visible and the
            // component re-renders, so Visible follows the popup's own state.
            __builder.AddAttribute(3, "VisibleChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Visible = __value, Visible))));
            // The header is a fragment holding a NavPopupHeader whose text comes from the key
            // InfoModal.FilterText.
            __builder.AddAttribute(4, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                // Whitespace-only markup such as this only carries the spacing between elements.
                // Each one still takes a sequence number like any other frame.
                __builder2.AddMarkupContent(5, "\r\n        ");
                __builder2.OpenComponent<TelleRel.Shared.Components.Popups.Filter.NavPopupHeader>(6);
                __builder2.AddAttribute(7, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(L["InfoModal.FilterText"]));
                // The header's close button calls CloseModal on the base class. This path is
                // separate from the VisibleChanged write-back above, so any hiding it does is up
                // to CloseModal.
                __builder2.AddAttribute(8, "CloseButtonClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, CloseModal)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(9, "\r\n    ");
            }
            ));
            // The Content fragment holds the tab strip and, below it, the body for the active tab.
            // The DxTab entries carry only titles; the body is not placed inside them but is
            // chosen by the switch on ActiveTabIndex that follows the tab strip.
            __builder.AddAttribute(10, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddMarkupContent(11, "\r\n        ");
                __builder2.OpenComponent<DevExpress.Blazor.DxTabs>(12);
                __builder2.AddAttribute(13, "ActiveTabIndex", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(ActiveTabIndex));
                // ActiveTabIndex is bound two-way, so clicking a tab stores the new index and
                // triggers a re-render. That re-render is what makes the switch below draw the
                // other body.
                __builder2.AddAttribute(14, "ActiveTabIndexChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ActiveTabIndex = __value, ActiveTabIndex))));
                __builder2.AddAttribute(15, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.AddMarkupContent(16, "\r\n            ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxTab>(17);
                    __builder3.AddAttribute(18, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(L["Filter.PivotFields"]));
                    // The pivot tab's visibility comes from PivotTabVisible(), evaluated on each
                    // render. The query tab has no Visible setting here.
                    __builder3.AddAttribute(19, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(PivotTabVisible()));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(20, "\r\n            ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxTab>(21);
                    __builder3.AddAttribute(22, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(L["Filter.QueryFields"]));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(23, "\r\n        ");
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(24, "\r\n");
                // Index 0 draws the pivot body and index 1 draws the grid. Any other value draws
                // only the tab strip, with no body beneath it.
                switch (ActiveTabIndex)
                {
                    case 0:
                        __builder2.AddContent(25, "                ");
                        __builder2.OpenElement(26, "div");
                        // row scroll picks up the div.scroll rule from the style block: a
                        // 350px-high area that scrolls vertically and hides horizontal overflow,
                        // so long field lists stay inside the popup.
                        __builder2.AddAttribute(27, "class", "row scroll");
                        __builder2.AddMarkupContent(28, "\r\n                    ");
                        __builder2.OpenElement(29, "div");
                        __builder2.AddAttribute(30, "class", "col-6");
                        __builder2.AddMarkupContent(31, "\r\n                        ");
                        __builder2.OpenElement(32, "div");
                        __builder2.AddAttribute(33, "class", "d-flex flex-column align-items-start");
                        __builder2.AddMarkupContent(34, "\r\n                            ");
                        __builder2.OpenElement(35, "div");
                        __builder2.AddAttribute(36, "class", "mb-3");
                        __builder2.AddMarkupContent(37, "\r\n                                ");
                        __builder2.OpenElement(38, "span");
                        __builder2.AddAttribute(39, "class", "text-left font-weight-bold");
                        __builder2.AddContent(40, L["Filter.AllFields"]);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(41, "\r\n                            ");
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(42, "\r\n");
                        // One selector is drawn per name in PivotAllFields. This loop also changes
                        // SelectedPivotItems while rendering: a field with no entry gets one with
                        // an empty Values list. For example, with PivotAllFields = ["Region",
                        // "Year"] and SelectedPivotItems empty, the first render adds two entries,
                        // and later renders add none because the FirstOrDefault check finds them.
                        // A name listed twice gets one entry, and both of its selectors share that
                        // Values list.
                        foreach (var pivotField in PivotAllFields)
                        {
                            // Matching is by exact FieldName string. Because the entry is ensured
                            // here, the lookup passed as SelectedPivotFilterItems further down
                            // finds an entry for every field in PivotAllFields.
                            if (SelectedPivotItems.FirstOrDefault(p => p.FieldName == pivotField) == null)
                            {
                                // Values starts as an empty list rather than null, so the selector
                                // below receives an empty selection instead of null for a field
                                // seen for the first time.
                                SelectedPivotItems.Add(new PivotFieldFilter
                                {
                                    FieldName = pivotField,
                                    Values = new List<string>()
                                });
                            }
                            __builder2.AddContent(43, "                                    ");
                            __builder2.OpenElement(44, "div");
                            __builder2.AddAttribute(45, "class", "mb-3 w-100");
                            __builder2.AddMarkupContent(46, "\r\n                                        ");
                            __builder2.OpenComponent<TelleRel.Shared.Components.NavMultiSelect>(47);
                            // Items is the same PivotFieldValues list for every field. Per field,
                            // only the placeholder, the preselected values and the field name
                            // passed to the change callback differ.
                            __builder2.AddAttribute(48, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<string>>(PivotFieldValues));
                            // The placeholder shows GetColumnCaption(pivotField) rather than the
                            // raw name. The read-only row, column, data and filter lists in the
                            // right column, by contrast, show the stored names as they are.
                            __builder2.AddAttribute(49, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(GetColumnCaption(pivotField)));
                            // The lambda captures pivotField. Each foreach iteration has its own
                            // variable in C#, so each selector's callback hands
                            // HandlePivotItemsChanged its own field together with the new
                            // selection.
                            __builder2.AddAttribute(50, "OnSelectionChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<string>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<string>>(this, 
                            (List<string> selectedItems) => { HandlePivotItemsChanged(selectedItems, pivotField); }
                            )));
                            // Every pivot selector shares the one HandleNavMultiSelectButtonClick
                            // handler. That handler receives only the object argument from the
                            // selector, not the field name.
                            __builder2.AddAttribute(51, "OnClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<object>(this, HandleNavMultiSelectButtonClick)));
                            // The pivot selectors stretch to full width and use a 250 by 200
                            // drop-down. The IN/NOTIN selector in the grid instead sets a fixed
                            // width of 200.
                            __builder2.AddAttribute(52, "EnableFullWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                            __builder2.AddAttribute(53, "DropDownWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(250));
                            __builder2.AddAttribute(54, "DropDownHeight", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(200));
                            // ChangeDisplayText is false for these pivot selectors, while the
                            // IN/NOTIN selector in the grid sets it true.
                            __builder2.AddAttribute(55, "ChangeDisplayText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                            // The preselected values are the Values list of this field's entry in
                            // SelectedPivotItems, looked up again by name. The loop above has
                            // already made sure an entry exists, so the null-conditional yields
                            // null only if that entry's Values is itself null.
                            __builder2.AddAttribute(56, "SelectedPivotFilterItems", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<string>>(SelectedPivotItems.FirstOrDefault(p => p.FieldName == pivotField)?.Values));
                            __builder2.CloseComponent();
                            __builder2.AddMarkupContent(57, "\r\n                                    ");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(58, "\r\n");
                        }
                        __builder2.AddContent(59, "                        ");
                        // Closes the flex column and then the left col-6. The right col-6 opened
                        // next holds the four read-only field sections.
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(60, "\r\n                    ");
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(61, "\r\n                    ");
                        __builder2.OpenElement(62, "div");
                        __builder2.AddAttribute(63, "class", "col-6");
                        __builder2.AddMarkupContent(64, "\r\n");
                        // Row fields section. Like the column, data and filter sections after it,
                        // it is drawn, heading included, only when its list has at least one item,
                        // so an empty list leaves no heading behind.
                        if (PivotRowFields.Any())
                        {
                            __builder2.AddContent(65, "                            ");
                            __builder2.OpenElement(66, "div");
                            __builder2.AddAttribute(67, "class", "d-flex flex-column align-items-start");
                            __builder2.AddMarkupContent(68, "\r\n                                ");
                            __builder2.OpenElement(69, "div");
                            __builder2.AddAttribute(70, "class", "mb-3");
                            __builder2.AddMarkupContent(71, "\r\n                                    ");
                            __builder2.OpenElement(72, "span");
                            __builder2.AddAttribute(73, "class", "text-left font-weight-bold");
                            __builder2.AddContent(74, L["Filter.RowFields"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(75, "\r\n                                ");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(76, "\r\n");
                            // Each name in PivotRowFields gets its own read-only text box, in list
                            // order.
                            foreach (var pivotField in PivotRowFields)
                            {
                                __builder2.AddContent(77, "                                    ");
                                __builder2.OpenElement(78, "div");
                                __builder2.AddAttribute(79, "class", "mb-2 w-100");
                                __builder2.AddMarkupContent(80, "\r\n                                        ");
                                __builder2.OpenComponent<DevExpress.Blazor.DxTextBox>(81);
                                // Text is passed without a TextChanged callback and ReadOnly is
                                // true, so these boxes only display the field name and send
                                // nothing back to the base class.
                                __builder2.AddAttribute(82, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(pivotField));
                                __builder2.AddAttribute(83, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(84, "\r\n                                    ");
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(85, "\r\n");
                            }
                            __builder2.AddContent(86, "                            ");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(87, "\r\n");
                        }
                        __builder2.AddMarkupContent(88, "\r\n");
                        // Column fields section, laid out like the row section. The mt-2 class
                        // adds top spacing from whichever section precedes it, so spacing stays
                        // even when an earlier section is skipped.
                        if (PivotColumnFields.Any())
                        {
                            __builder2.AddContent(89, "                            ");
                            __builder2.OpenElement(90, "div");
                            __builder2.AddAttribute(91, "class", "d-flex flex-column align-items-start mt-2");
                            __builder2.AddMarkupContent(92, "\r\n                                ");
                            __builder2.OpenElement(93, "div");
                            __builder2.AddAttribute(94, "class", "mb-3");
                            __builder2.AddMarkupContent(95, "\r\n                                    ");
                            __builder2.OpenElement(96, "span");
                            __builder2.AddAttribute(97, "class", "text-left font-weight-bold");
                            __builder2.AddContent(98, L["Filter.ColumnFields"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(99, "\r\n                                ");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(100, "\r\n");
                            foreach (var pivotField in PivotColumnFields)
                            {
                                __builder2.AddContent(101, "                                    ");
                                __builder2.OpenElement(102, "div");
                                __builder2.AddAttribute(103, "class", "mb-2 w-100");
                                __builder2.AddMarkupContent(104, "\r\n                                        ");
                                __builder2.OpenComponent<DevExpress.Blazor.DxTextBox>(105);
                                __builder2.AddAttribute(106, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(pivotField));
                                __builder2.AddAttribute(107, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(108, "\r\n                                    ");
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(109, "\r\n");
                            }
                            __builder2.AddContent(110, "                            ");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(111, "\r\n");
                        }
                        __builder2.AddMarkupContent(112, "\r\n");
                        // Data fields section, drawn the same way only when PivotDataFields is
                        // non-empty.
                        if (PivotDataFields.Any())
                        {
                            __builder2.AddContent(113, "                            ");
                            __builder2.OpenElement(114, "div");
                            __builder2.AddAttribute(115, "class", "d-flex flex-column align-items-start mt-2");
                            __builder2.AddMarkupContent(116, "\r\n                                ");
                            __builder2.OpenElement(117, "div");
                            __builder2.AddAttribute(118, "class", "mb-3");
                            __builder2.AddMarkupContent(119, "\r\n                                    ");
                            __builder2.OpenElement(120, "span");
                            __builder2.AddAttribute(121, "class", "text-left font-weight-bold");
                            __builder2.AddContent(122, L["Filter.DataFields"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(123, "\r\n                                ");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(124, "\r\n");
                            foreach (var pivotField in PivotDataFields)
                            {
                                __builder2.AddContent(125, "                                    ");
                                __builder2.OpenElement(126, "div");
                                __builder2.AddAttribute(127, "class", "mb-2 w-100");
                                __builder2.AddMarkupContent(128, "\r\n                                        ");
                                __builder2.OpenComponent<DevExpress.Blazor.DxTextBox>(129);
                                __builder2.AddAttribute(130, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(pivotField));
                                __builder2.AddAttribute(131, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(132, "\r\n                                    ");
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(133, "\r\n");
                            }
                            __builder2.AddContent(134, "                            ");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(135, "\r\n");
                        }
                        __builder2.AddMarkupContent(136, "\r\n");
                        // Filter fields section, drawn the same way only when PivotFilterFields is
                        // non-empty. It is the last block in the right column.
                        if (PivotFilterFields.Any())
                        {
                            __builder2.AddContent(137, "                            ");
                            __builder2.OpenElement(138, "div");
                            __builder2.AddAttribute(139, "class", "d-flex flex-column align-items-start mt-2");
                            __builder2.AddMarkupContent(140, "\r\n                                ");
                            __builder2.OpenElement(141, "div");
                            __builder2.AddAttribute(142, "class", "mb-3");
                            __builder2.AddMarkupContent(143, "\r\n                                    ");
                            __builder2.OpenElement(144, "span");
                            __builder2.AddAttribute(145, "class", "text-left font-weight-bold");
                            __builder2.AddContent(146, L["Filter.FilterFields"]);
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(147, "\r\n                                ");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(148, "\r\n");
                            foreach (var pivotField in PivotFilterFields)
                            {
                                __builder2.AddContent(149, "                                    ");
                                __builder2.OpenElement(150, "div");
                                __builder2.AddAttribute(151, "class", "mb-2 w-100");
                                __builder2.AddMarkupContent(152, "\r\n                                        ");
                                __builder2.OpenComponent<DevExpress.Blazor.DxTextBox>(153);
                                __builder2.AddAttribute(154, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(pivotField));
                                __builder2.AddAttribute(155, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                __builder2.CloseComponent();
                                __builder2.AddMarkupContent(156, "\r\n                                    ");
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(157, "\r\n");
                            }
                            __builder2.AddContent(158, "                            ");
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(159, "\r\n");
                        }
                        __builder2.AddContent(160, "                    ");
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(161, "\r\n                ");
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(162, "\r\n");
                    break;
                    // Index 1 draws the query grid over GridData. Rows are identified by their
                    // FieldName property through KeyFieldName, ten rows show per page, and the
                    // grid's built-in filter row is turned off.
                    case 1:
                        __builder2.AddContent(163, "                ");
                        __builder2.OpenElement(164, "div");
                        __builder2.AddAttribute(165, "class", "mt-1");
                        __builder2.AddMarkupContent(166, "\r\n                    ");
                        __builder2.OpenComponent<DevExpress.Blazor.DxDataGrid<TelleRel.Shared.Components.Popups.Filter.Data.FilterDataForEdit>>(167);
                        __builder2.AddAttribute(168, "Data", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<TelleRel.Shared.Components.Popups.Filter.Data.FilterDataForEdit>>(GridData));
                        __builder2.AddAttribute(169, "PageSize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(10));
                        __builder2.AddAttribute(170, "KeyFieldName", "FieldName");
                        // The grid's own multiple selection is enabled. Separately, the first
                        // column draws a checkbox per row that reports through
                        // OnValueCheckChanged.
                        __builder2.AddAttribute(171, "SelectionMode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.DataGridSelectionMode>(DevExpress.Blazor.DataGridSelectionMode.OptimizedMultipleSelection));
                        __builder2.AddAttribute(172, "Id", "filterGrid");
                        __builder2.AddAttribute(173, "ShowFilterRow", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                        __builder2.AddAttribute(174, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                        {
                            __builder3.AddMarkupContent(175, "\r\n                        ");
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(176);
                            __builder3.AddAttribute(177, "Width", "1px");
                            // Checkbox column, kept at a 1px minimum width so the checkbox alone
                            // sets its size.
                            __builder3.AddAttribute(178, "DisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                            {
                                __builder4.AddMarkupContent(179, "\r\n");
                                // Each row arrives as object and is cast to FilterDataForEdit. The
                                // cast holds because Data is a List<FilterDataForEdit>.
                                var currentObj = (FilterDataForEdit)context;
                                __builder4.AddContent(180, "                                ");
                                // The checkbox receives currentObj.Selected as its value and a
                                // callback that passes the new bool and the row to
                                // OnValueCheckChanged. Nothing here writes Selected directly, so
                                // the box reflects a click only if that handler updates the row
                                // and the grid re-renders.
                                __Blazor.TelleRel.Shared.Components.Popups.Filter.Filter.TypeInference.CreateDxCheckBox_1(__builder4, 181, 182, currentObj.Selected, 183, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, (bool value) => OnValueCheckChanged(value, currentObj)));
                                __builder4.AddMarkupContent(184, "\r\n                            ");
                            }));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(185, "\r\n                        ");
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridCommandColumn>(186);
                            __builder3.AddAttribute(187, "Width", "10%");
                            // The command column header is an empty paragraph, so the column has
                            // no title.
                            __builder3.AddAttribute(188, "HeaderCellTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                            {
                                __builder4.AddMarkupContent(189, "\r\n                                <p></p>\r\n                            ");
                            }));
                            __builder3.AddAttribute(190, "CellTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                            {
                                __builder4.AddMarkupContent(191, "\r\n");
                                var currentObj = (FilterDataForEdit)context;
                                // Each row switches its buttons on IsInEditMode. While editing, a
                                // check button calls StopEditingAsync(row, true) and a circle-x
                                // button calls StopEditingAsync(row, false); otherwise a pencil
                                // button calls OnEditButtonClick. The same flag decides in the
                                // operator and value columns whether editors or plain text appear,
                                // so a row's editors come and go together.
                                if (currentObj.IsInEditMode)
                                {
                                    __builder4.AddContent(192, "                                        ");
                                    __builder4.OpenComponent<DevExpress.Blazor.DxButton>(193);
                                    __builder4.AddAttribute(194, "RenderStyle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Dark));
                                    // The async lambda awaits StopEditingAsync, so the
                                    // EventCallback re-renders the component again once the
                                    // returned task finishes, showing the row's state after the
                                    // call.
                                    __builder4.AddAttribute(195, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async (e) => await StopEditingAsync(currentObj, true))));
                                    __builder4.AddAttribute(196, "IconCssClass", "oi oi-check");
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(197, "\r\n                                        ");
                                    __builder4.OpenComponent<DevExpress.Blazor.DxButton>(198);
                                    __builder4.AddAttribute(199, "RenderStyle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Dark));
                                    __builder4.AddAttribute(200, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async (e) => await StopEditingAsync(currentObj, false))));
                                    __builder4.AddAttribute(201, "IconCssClass", "oi oi-circle-x");
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(202, "\r\n");
                                }
                                else
                                {
                                    __builder4.AddContent(203, "                                        ");
                                    __builder4.OpenComponent<DevExpress.Blazor.DxButton>(204);
                                    __builder4.AddAttribute(205, "RenderStyle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Dark));
                                    // OnEditButtonClick receives both the mouse arguments and the
                                    // row, which each cell captures from its own template context.
                                    __builder4.AddAttribute(206, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(e => OnEditButtonClick(e, currentObj)))));
                                    __builder4.AddAttribute(207, "IconCssClass", "oi oi-pencil");
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(208, "\r\n");
                                }
                                __builder4.AddContent(209, "                            ");
                            }));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(210, "\r\n                        ");
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(211);
                            // Plain column bound to the row's Caption property. It has no display
                            // template, so it shows the same text whether or not the row is being
                            // edited.
                            __builder3.AddAttribute(212, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Caption"));
                            __builder3.AddAttribute(213, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(L["Filter.ColumnName"]));
                            __builder3.AddAttribute(214, "Width", "20%");
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(215, "\r\n                        ");
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(216);
                            __builder3.AddAttribute(217, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("FilterStr"));
                            __builder3.AddAttribute(218, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(L["Filter.Filter"]));
                            __builder3.AddAttribute(219, "Width", "15%");
                            // Operator column. While the row is editing, a combo box lists
                            // FilterTypeList and is bound two-way to FilterStr; otherwise the
                            // FilterStr text is shown as it is.
                            __builder3.AddAttribute(220, "DisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                            {
                                __builder4.AddMarkupContent(221, "\r\n");
                                var currentObj = (FilterDataForEdit)context;
                                if (currentObj.IsInEditMode)
                                {
                                    __builder4.AddContent(222, "                                        ");
                                    __Blazor.TelleRel.Shared.Components.Popups.Filter.Filter.TypeInference.CreateDxComboBox_2(__builder4, 223, 224, FilterTypeList, 225, currentObj.FilterStr, 226, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => currentObj.FilterStr = __value, currentObj.FilterStr)), 227, (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => currentObj.FilterStr));
                                    __builder4.AddMarkupContent(228, "\r\n");
                                    // SetFilterType(currentObj) runs during rendering, on every
                                    // render of an editing row, after the combo box frame is
                                    // added. The two value columns to the right test
                                    // currentObj.Filter later in the same pass, so their editors
                                    // follow the row's state after this call. A new FilterStr
                                    // picked in the combo box is written back first and takes
                                    // effect on the re-render that follows.
                                    SetFilterType(currentObj);
                                }
                                else
                                {
                                    __builder4.AddContent(229, "                                        ");
                                    __builder4.OpenElement(230, "div");
                                    __builder4.AddContent(231, currentObj.FilterStr);
                                    __builder4.CloseElement();
                                    __builder4.AddMarkupContent(232, "\r\n");
                                }
                                __builder4.AddContent(233, "                            ");
                            }));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(234, "\r\n                        ");
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(235);
                            __builder3.AddAttribute(236, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("FilterValue1"));
                            __builder3.AddAttribute(237, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(L["Filter.FilterValue1"]));
                            __builder3.AddAttribute(238, "Width", "200px");
                            __builder3.AddAttribute(239, "DisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                            {
                                __builder4.AddMarkupContent(240, "\r\n");
                                var currentObj = (FilterDataForEdit)context;
                                // First value column. The edit form appears only when the row is
                                // editing and its Filter is not NOTUSED: IN and NOTIN get a
                                // multi-select, and every other operand gets a single-value combo
                                // box. A row whose Filter is NOTUSED shows its FilterValue1 text
                                // even while editing.
                                if (currentObj.IsInEditMode && currentObj.Filter != FilterOperandType.NOTUSED)
                                {
                                    if (currentObj.Filter == FilterOperandType.IN || currentObj.Filter == FilterOperandType.NOTIN)
                                    {
                                        __builder4.AddContent(241, "                                            ");
                                        __builder4.OpenComponent<TelleRel.Shared.Components.NavMultiSelect>(242);
                                        // Choices come from GetFieldValues(currentObj.FieldName),
                                        // called on each render of this cell. The current picks
                                        // come from SelectedFilterValues, and changes go to
                                        // HandleSelectedItemsChanged with the row rather than into
                                        // FilterValue1.
                                        __builder4.AddAttribute(243, "Items", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<string>>(GetFieldValues(currentObj.FieldName)));
                                        __builder4.AddAttribute(244, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(L["Filter.SelectValue"]));
                                        __builder4.AddAttribute(245, "OnSelectionChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.List<string>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<string>>(this, (List<string> selectedItems) => { HandleSelectedItemsChanged(selectedItems, currentObj); })));
                                        __builder4.AddAttribute(246, "Width", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(200));
                                        __builder4.AddAttribute(247, "DropDownWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(250));
                                        __builder4.AddAttribute(248, "DropDownHeight", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(200));
                                        __builder4.AddAttribute(249, "ChangeDisplayText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                                        __builder4.AddAttribute(250, "SelectedItems", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<string>>(currentObj.SelectedFilterValues));
                                        __builder4.CloseComponent();
                                        __builder4.AddMarkupContent(251, "\r\n");
                                    }
                                    else
                                    {
                                        __builder4.AddContent(252, "                                            ");
                                        // Single-value combo box bound two-way to FilterValue1. It
                                        // offers GetFieldValues for the row's field with Contains
                                        // matching, makes the drop-down as wide as the editor and
                                        // shows no clear button.
                                        __Blazor.TelleRel.Shared.Components.Popups.Filter.Filter.TypeInference.CreateDxComboBox_3(__builder4, 253, 254, GetFieldValues(currentObj.FieldName), 255, DevExpress.Blazor.DataGridFilteringMode.Contains, 256, "tag-box", 257, DevExpress.Blazor.DropDownWidthMode.EditorWidth, 258, DevExpress.Blazor.DataEditorClearButtonDisplayMode.Never, 259, currentObj.FilterValue1, 260, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => currentObj.FilterValue1 = __value, currentObj.FilterValue1)), 261, (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => currentObj.FilterValue1));
                                        __builder4.AddMarkupContent(262, "\r\n");
                                    }
                                }
                                else
                                {
                                    __builder4.AddContent(263, "                                        ");
                                    __builder4.OpenElement(264, "div");
                                    // Display form. The span repeats FilterValue1 as its title so
                                    // the full text shows on hover, while the filter-value-item
                                    // rule keeps the visible text on one line, clipped to at most
                                    // 200px with an ellipsis.
                                    __builder4.AddAttribute(265, "class", "filter-value-item");
                                    __builder4.AddMarkupContent(266, "\r\n                                            ");
                                    __builder4.OpenElement(267, "span");
                                    __builder4.AddAttribute(268, "title", currentObj.FilterValue1);
                                    __builder4.AddContent(269, currentObj.FilterValue1);
                                    __builder4.CloseElement();
                                    __builder4.AddMarkupContent(270, "\r\n                                        ");
                                    __builder4.CloseElement();
                                    __builder4.AddMarkupContent(271, "\r\n");
                                }
                                __builder4.AddContent(272, "                            ");
                            }));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(273, "\r\n                        ");
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(274);
                            __builder3.AddAttribute(275, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("FilterValue2"));
                            __builder3.AddAttribute(276, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(L["Filter.FilterValue2"]));
                            __builder3.AddAttribute(277, "Width", "200px");
                            __builder3.AddAttribute(278, "DisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                            {
                                __builder4.AddMarkupContent(279, "\r\n");
                                var currentObj = (FilterDataForEdit)context;
                                // Second value column. An editor appears only for an editing row
                                // whose Filter is BET or NOTBET. For example, Filter = BET shows
                                // combo boxes in both value columns, Filter = IN shows a
                                // multi-select in the first and plain text here, and NOTUSED shows
                                // plain text in both.
                                if (currentObj.IsInEditMode && (currentObj.Filter == FilterOperandType.BET || currentObj.Filter == FilterOperandType.NOTBET))
                                {
                                    __builder4.AddContent(280, "                                        ");
                                    // Same single-value combo box as in the first value column,
                                    // bound two-way to FilterValue2 and fed from GetFieldValues
                                    // for the row's field.
                                    __Blazor.TelleRel.Shared.Components.Popups.Filter.Filter.TypeInference.CreateDxComboBox_4(__builder4, 281, 282, GetFieldValues(currentObj.FieldName), 283, "tag-box", 284, DevExpress.Blazor.DropDownWidthMode.EditorWidth, 285, DevExpress.Blazor.DataGridFilteringMode.Contains, 286, DevExpress.Blazor.DataEditorClearButtonDisplayMode.Never, 287, currentObj.FilterValue2, 288, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => currentObj.FilterValue2 = __value, currentObj.FilterValue2)), 289, (System.Linq.Expressions.Expression<System.Func<System.String>>)(() => currentObj.FilterValue2));
                                    __builder4.AddMarkupContent(290, "\r\n");
                                }
                                else
                                {
                                    // Display form for every other case, including rows not in
                                    // edit mode, showing FilterValue2 as plain text without the
                                    // clipping used in the first value column.
                                    __builder4.AddContent(291, "                                        ");
                                    __builder4.OpenElement(292, "div");
                                    __builder4.AddContent(293, currentObj.FilterValue2);
                                    __builder4.CloseElement();
                                    __builder4.AddMarkupContent(294, "\r\n");
                                }
                                __builder4.AddContent(295, "                            ");
                            }));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(296, "\r\n                    ");
                        }
                        ));
                        // Stores the DxDataGrid instance in Grid when the grid renders. Grid is
                        // first assigned when tab 1 is drawn. Switching to tab 0 removes the grid
                        // from the tree but does not clear Grid.
                        __builder2.AddComponentReferenceCapture(297, (__value) => {
                            Grid = (DevExpress.Blazor.DxDataGrid<TelleRel.Shared.Components.Popups.Filter.Data.FilterDataForEdit>)__value;
                        }
                        );
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(298, "\r\n                ");
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(299, "\r\n");
                    break;
                }
                __builder2.AddContent(300, "    ");
            }
            ));
            // Footer with two small outline buttons. The secondary one calls
            // OnDeleteFilterButtonClick and the primary one calls OnFilterClick.
            __builder.AddAttribute(301, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddMarkupContent(302, "\r\n        ");
                __builder2.OpenComponent<DevExpress.Blazor.DxButton>(303);
                __builder2.AddAttribute(304, "SizeMode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DevExpress.Blazor.SizeMode>>(DevExpress.Blazor.SizeMode.Small));
                __builder2.AddAttribute(305, "RenderStyle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Secondary));
                __builder2.AddAttribute(306, "RenderStyleMode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyleMode>(DevExpress.Blazor.ButtonRenderStyleMode.Outline));
                __builder2.AddAttribute(307, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnDeleteFilterButtonClick)));
                __builder2.AddAttribute(308, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(L["Filter.CancelFilter"]));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(309, "\r\n        ");
                __builder2.OpenComponent<DevExpress.Blazor.DxButton>(310);
                __builder2.AddAttribute(311, "SizeMode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DevExpress.Blazor.SizeMode>>(DevExpress.Blazor.SizeMode.Small));
                __builder2.AddAttribute(312, "RenderStyle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Primary));
                __builder2.AddAttribute(313, "RenderStyleMode", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyleMode>(DevExpress.Blazor.ButtonRenderStyleMode.Outline));
                __builder2.AddAttribute(314, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnFilterClick)));
                __builder2.AddAttribute(315, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(L["Filter.ApplyFilter"]));
                // FilterButtonEnabled is read on each render. While it is false the apply button
                // is disabled and OnFilterClick cannot be reached from it; the cancel button has
                // no such condition.
                __builder2.AddAttribute(316, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(FilterButtonEnabled));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(317, "\r\n    ");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(318, "\r\n\r\n");
            // Styles emitted after the popup on each render. filter-value-item clips grid value
            // text to 100 to 200px on one line with an ellipsis, div.scroll gives the pivot tab a
            // 350px vertically scrolling area, and the last rule fixes the footer at 65px through
            // the nav-popup-filter class set on the popup.
            __builder.AddMarkupContent(319, "<style>\r\n    .filter-value-item {\r\n        max-height: 20px;\r\n        min-height: 10px;\r\n        overflow: hidden;\r\n        white-space: nowrap;\r\n        display: inline-block;\r\n        text-overflow: ellipsis;\r\n        min-width: 100px;\r\n        max-width: 200px;\r\n    }\r\n\r\n    .checkbox-size {\r\n        width: 20px;\r\n        height: 20px;\r\n    }\r\n\r\n    div.scroll {\r\n        height: 350px;\r\n        overflow-x: hidden;\r\n        overflow-y: auto;\r\n        text-align: center;\r\n        padding: 20px;\r\n    }\r\n\r\n    .nav-popup-filter .modal-footer {\r\n        height: 65px;\r\n    }\r\n</style>");
        }
    }
}
