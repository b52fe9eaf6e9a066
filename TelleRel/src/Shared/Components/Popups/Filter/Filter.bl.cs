/*
 * Draws a filter popup with two tabs and a footer, reading and writing state that this class
 * inherits from FilterBase. The header shows a title and a close button wired to CloseModal. The
 * tab strip is bound two-way to ActiveTabIndex, and the same index decides what is drawn below it.
 * Tab 0 shows one multi-select per entry of PivotFieldList, creating a matching SelectedPivotItems
 * entry during rendering, next to read-only lists of the row, column, data and filter fields. Tab
 * 1 shows GridData in a paged grid whose rows switch between display and edit mode, with editors
 * for the operator and for one or two values picked by the row's Filter. The footer buttons call
 * OnDeleteFilterButtonClick and OnFilterClick, and a style block after the popup sizes the scroll
 * area, the value cells and the footer.
 */
#pragma warning disable 1591

namespace TelleRel.Shared.Components.Popups.Filter
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Linq.Expressions;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Components;
    using global::TelleRel.Shared.Components.Popups.Filter.Model;
    using global::TelleRel.Shared.Components.Popups.Filter.Data;
    using global::NavSmartLib.Shared.Enums;

    /// <summary>
    /// Holds only the markup half of the popup. Every field, property and handler it binds to, such
    /// as Visible, ActiveTabIndex, SelectedPivotItems, GridData, Grid and the On… and Handle…
    /// methods, is not declared here, so it must come from FilterBase. Changing a name there breaks
    /// the bindings below.
    /// </summary>
    public class Filter : FilterBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Blazor calls this on every render and rebuilds the whole tree each time. It then diffs
        /// the result against the previous tree by the integer sequence argument of each call. So
        /// each number belongs to one place in the code, not to one runtime item, and items drawn
        /// inside a loop reuse the same numbers on every pass.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The DxPopup is the single root frame; header, content and footer are passed to it as
            // render fragments and are only drawn when the popup draws them.
            __builder.OpenComponent<DevExpress.Blazor.DxPopup>(0);
            __builder.AddAttribute(1, "CssClass", "nav-popup-filter");
            __builder.AddAttribute(2, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Visible));
            // Two-way binding for Visible: when the popup hides or shows itself, it reports the
            // new value through VisibleChanged, the lambda writes it back into Visible, and the
            // component re-renders with the stored value in step with the popup.
            __builder.AddAttribute(3, "VisibleChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Boolean>(this, __value => Visible = __value, Visible))));
            __builder.AddAttribute(4, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<TelleRel.Shared.Components.Popups.NavPopupHeader>(5);
                // The header title is the entry for key InfoModal.FilterText, read on every
                // render, so it follows any change in L without extra code.
                __builder2.AddAttribute(6, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(L!["InfoModal.FilterText"]));
                // The close icon in the header does not change Visible here; it only raises
                // CloseModal, which has to do any hiding itself.
                __builder2.AddAttribute(7, "CloseButtonClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, CloseModal)));
                __builder2.CloseComponent();
            }
            ));
            __builder.AddAttribute(8, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DevExpress.Blazor.DxTabs>(9);
                // ActiveTabIndex is passed to DxTabs and read again by the switch below within the
                // same render. The tab strip and the content area therefore always agree on one
                // index for that render.
                __builder2.AddAttribute(10, "ActiveTabIndex", (ActiveTabIndex));
                // A tab click writes the new index into ActiveTabIndex through
                // ActiveTabIndexChanged. The component then re-renders, so the switch below draws
                // the content of the tab just chosen.
                __builder2.AddAttribute(11, "ActiveTabIndexChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Int32>(this, __value => ActiveTabIndex = __value, ActiveTabIndex))));
                __builder2.AddAttribute(12, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<DevExpress.Blazor.DxTab>(13);
                    __builder3.AddAttribute(14, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(L!["Filter.PivotFields"]));
                    // PivotTabVisible() is called on each render and only hides the tab header.
                    // What is drawn below is picked by ActiveTabIndex alone, whichever tabs are
                    // visible.
                    __builder3.AddAttribute(15, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(PivotTabVisible()));
                    __builder3.CloseComponent();
                    // Whitespace kept between the two tab components; it has no effect on the
                    // tabs.
                    __builder3.AddMarkupContent(16, "\r\n            ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxTab>(17);
                    // This second tab has no Visible attribute, so it is shown whatever
                    // PivotTabVisible() returns.
                    __builder3.AddAttribute(18, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(L!["Filter.QueryFields"]));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                // Index 0 draws the pivot layout and index 1 draws the editable grid. Any other
                // value reaches default and draws nothing under the tabs, with no error.
                switch (ActiveTabIndex)
                {
                    case 0:
                        __builder2.OpenElement(19, "div");
                        // The scroll class is defined in the style block at the end. It gives this
                        // area a fixed height of 350px with a vertical scrollbar, so a long field
                        // list scrolls inside the popup instead of stretching it.
                        __builder2.AddAttribute(20, "class", "row scroll");
                        __builder2.OpenElement(21, "div");
                        // The left half of the row holds the selectable pivot fields, and the
                        // right half, opened further down, holds the read-only field lists.
                        __builder2.AddAttribute(22, "class", "col-6");
                        __builder2.OpenElement(23, "div");
                        __builder2.AddAttribute(24, "class", "d-flex flex-column align-items-start");
                        __builder2.OpenElement(25, "div");
                        __builder2.AddAttribute(26, "class", "mb-3");
                        __builder2.OpenElement(27, "span");
                        __builder2.AddAttribute(28, "class", "text-left font-weight-bold");
                        // Heading for the left column, read from L with key Filter.AllFields.
                        __builder2.AddContent(29, L!["Filter.AllFields"]);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        // One wrapper div and one NavMultiSelect are drawn per entry of
                        // PivotFieldList, in list order. With no key on these items, the diff
                        // matches them by position. If the list order changes between renders, an
                        // existing multi-select is given the parameters of whichever field now
                        // sits in its slot.
                        foreach (var pivotField in PivotFieldList)
                        {
                            // Rendering changes state here. If no SelectedPivotItems entry has
                            // this FieldName yet, one is appended with an empty Values list.
                            // Example: with fields A and B and an empty SelectedPivotItems, the
                            // first render leaves two entries, A and B, each with no values, and
                            // later renders add nothing because both lookups now succeed. A
                            // duplicate FieldName in PivotFieldList gets only one entry, which
                            // both selects share. Entries whose field is not in the list are kept
                            // as they are.
                            if (SelectedPivotItems.FirstOrDefault(p => p.FieldName == pivotField.FieldName) == null)
                            {
                                SelectedPivotItems.Add(new PivotFieldFilter { FieldName = pivotField.FieldName, Values = new List<ComboboxItem>() });
                            }

                            __builder2.OpenElement(30, "div");
                            __builder2.AddAttribute(31, "class", "mb-3 w-100");
                            // The multi-select offers pivotField.Values and shows
                            // pivotField.Caption as its placeholder text.
                            __builder2.OpenComponent<NavMultiSelect<ComboboxItem>>(32);
                            __builder2.AddAttribute(33, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<ComboboxItem>>(pivotField.Values));
                            __builder2.AddAttribute(34, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(pivotField.Caption));
                            // The lambda captures the foreach variable, which is a new variable on
                            // each pass. Each multi-select therefore reports its own FieldName,
                            // together with the chosen items, to HandlePivotItemsChanged.
                            __builder2.AddAttribute(35, "OnSelectionChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<List<ComboboxItem>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<List<ComboboxItem>>(this, new Action<List<ComboboxItem>>((selectedItems) => HandlePivotItemsChanged(selectedItems, pivotField.FieldName)))));
                            // Clicks on a multi-select's button go to
                            // HandleNavMultiSelectButtonClick with an object argument that does
                            // not say which field was clicked.
                            __builder2.AddAttribute(36, "OnClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Object>(this, new Action<System.Object>(HandleNavMultiSelectButtonClick))));
                            __builder2.AddAttribute(37, "EnableFullWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            // Fixed drop-down size for these selects: width 250 and height 200.
                            // The Width used by the grid's multi-select is not set here, and
                            // EnableFullWidth above stretches the control instead.
                            __builder2.AddAttribute(38, "DropDownWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(250));
                            __builder2.AddAttribute(39, "DropDownHeight", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(200));
                            // ChangeDisplayText is false in this tab but true for the grid's value
                            // multi-select further down. The same control can be switched per use.
                            __builder2.AddAttribute(40, "ChangeDisplayText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                            // The current selection is looked up again by FieldName. Because of
                            // the step at the top of this loop an entry always exists by this
                            // point, so the ?. only matters if that entry's Values was later set
                            // to null elsewhere.
                            __builder2.AddAttribute(41, "SelectedPivotFilterItems", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<ComboboxItem>>(SelectedPivotItems.FirstOrDefault(p => p.FieldName == pivotField.FieldName)?.Values));
                            __builder2.CloseComponent();
                            __builder2.CloseElement();
                        }
                        // Closes the flex column of selects and then the left col-6, in the
                        // reverse order they were opened.
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(42, "\r\n                    ");
                        __builder2.OpenElement(43, "div");
                        __builder2.AddAttribute(44, "class", "col-6");
                        // The right column shows up to four titled sections: row, column, data and
                        // filter fields. Each is drawn only when its list has items, so a pivot
                        // with no column fields shows no column heading. Any() on a null list
                        // throws, so all four lists must be non-null before this tab renders.
                        if (PivotRowFields.Any())
                        {
                            __builder2.OpenElement(45, "div");
                            __builder2.AddAttribute(46, "class", "d-flex flex-column align-items-start");
                            __builder2.OpenElement(47, "div");
                            __builder2.AddAttribute(48, "class", "mb-3");
                            __builder2.OpenElement(49, "span");
                            __builder2.AddAttribute(50, "class", "text-left font-weight-bold");
                            // Heading for the row fields section, read from L with key
                            // Filter.RowFields.
                            __builder2.AddContent(51, L!["Filter.RowFields"]);
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            // Each row field name is shown in a read-only DxTextBox. No change
                            // callback is attached, so these boxes only display the names and
                            // never write back.
                            foreach (var pivotRowField in PivotRowFields)
                            {
                                __builder2.OpenElement(52, "div");
                                __builder2.AddAttribute(53, "class", "mb-2 w-100");
                                __builder2.OpenComponent<DevExpress.Blazor.DxTextBox>(54);
                                __builder2.AddAttribute(55, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(pivotRowField));
                                __builder2.AddAttribute(56, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                __builder2.CloseComponent();
                                __builder2.CloseElement();
                            }
                            __builder2.CloseElement();
                        }
                        if (PivotColumnFields.Any())
                        {
                            __builder2.OpenElement(57, "div");
                            // mt-2 adds space above the second and later sections. The first
                            // section, for row fields, has no such margin.
                            __builder2.AddAttribute(58, "class", "d-flex flex-column align-items-start mt-2");
                            __builder2.OpenElement(59, "div");
                            __builder2.AddAttribute(60, "class", "mb-3");
                            __builder2.OpenElement(61, "span");
                            __builder2.AddAttribute(62, "class", "text-left font-weight-bold");
                            // Heading for the column fields section, read from L with key
                            // Filter.ColumnFields.
                            __builder2.AddContent(63, L!["Filter.ColumnFields"]);
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            // Same read-only text box pattern as the row fields, drawn from
                            // PivotColumnFields.
                            foreach (var pivotColumnField in PivotColumnFields)
                            {
                                __builder2.OpenElement(64, "div");
                                __builder2.AddAttribute(65, "class", "mb-2 w-100");
                                __builder2.OpenComponent<DevExpress.Blazor.DxTextBox>(66);
                                __builder2.AddAttribute(67, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(pivotColumnField));
                                __builder2.AddAttribute(68, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                __builder2.CloseComponent();
                                __builder2.CloseElement();
                            }
                            __builder2.CloseElement();
                        }
                        if (PivotDataFields.Any())
                        {
                            __builder2.OpenElement(69, "div");
                            __builder2.AddAttribute(70, "class", "d-flex flex-column align-items-start mt-2");
                            __builder2.OpenElement(71, "div");
                            __builder2.AddAttribute(72, "class", "mb-3");
                            __builder2.OpenElement(73, "span");
                            __builder2.AddAttribute(74, "class", "text-left font-weight-bold");
                            // Heading for the data fields section, read from L with key
                            // Filter.DataFields.
                            __builder2.AddContent(75, L!["Filter.DataFields"]);
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            // Same read-only text box pattern, drawn from PivotDataFields.
                            foreach (var pivotDataField in PivotDataFields)
                            {
                                __builder2.OpenElement(76, "div");
                                __builder2.AddAttribute(77, "class", "mb-2 w-100");
                                __builder2.OpenComponent<DevExpress.Blazor.DxTextBox>(78);
                                __builder2.AddAttribute(79, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(pivotDataField));
                                __builder2.AddAttribute(80, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                __builder2.CloseComponent();
                                __builder2.CloseElement();
                            }
                            __builder2.CloseElement();
                        }
                        if (PivotFilterFields.Any())
                        {
                            __builder2.OpenElement(81, "div");
                            __builder2.AddAttribute(82, "class", "d-flex flex-column align-items-start mt-2");
                            __builder2.OpenElement(83, "div");
                            __builder2.AddAttribute(84, "class", "mb-3");
                            __builder2.OpenElement(85, "span");
                            __builder2.AddAttribute(86, "class", "text-left font-weight-bold");
                            // Heading for the filter fields section, read from L with key
                            // Filter.FilterFields.
                            __builder2.AddContent(87, L!["Filter.FilterFields"]);
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                            // Same read-only text box pattern, drawn from PivotFilterFields.
                            foreach (var pivotFilterField in PivotFilterFields)
                            {
                                __builder2.OpenElement(88, "div");
                                __builder2.AddAttribute(89, "class", "mb-2 w-100");
                                __builder2.OpenComponent<DevExpress.Blazor.DxTextBox>(90);
                                __builder2.AddAttribute(91, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(pivotFilterField));
                                __builder2.AddAttribute(92, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                __builder2.CloseComponent();
                                __builder2.CloseElement();
                            }
                            __builder2.CloseElement();
                        }
                        // Closes the right col-6 and then the scrolling row opened at the start of
                        // tab 0.
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        break;
                    case 1:
                        // Tab 1: a grid in which each row is a FilterDataForEdit holding one
                        // field's filter condition.
                        __builder2.OpenElement(93, "div");
                        __builder2.AddAttribute(94, "class", "mt-1");
                        __builder2.OpenComponent<DevExpress.Blazor.DxDataGrid<FilterDataForEdit>>(95);
                        // GridData is read on each render; rows added to or removed from it appear
                        // once the component re-renders.
                        __builder2.AddAttribute(96, "Data", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<FilterDataForEdit>>(GridData));
                        __builder2.AddAttribute(97, "PageSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(10));
                        // Rows are keyed by their FieldName property, so every row in GridData
                        // needs a different FieldName for the grid to tell rows apart.
                        __builder2.AddAttribute(98, "KeyFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("FieldName"));
                        // The grid's own selection mode is set, but the first column below draws
                        // its own checkbox bound to each row's Selected.
                        __builder2.AddAttribute(99, "SelectionMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.DataGridSelectionMode>(DevExpress.Blazor.DataGridSelectionMode.OptimizedMultipleSelection));
                        __builder2.AddAttribute(100, "CssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("filterGrid"));
                        // PageSize 10 splits GridData into pages of 10 rows, and the pager moves
                        // between them.
                        __builder2.AddAttribute(101, "ShowPager", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                        __builder2.AddAttribute(102, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(103);
                            // A width of 1px keeps the checkbox column as narrow as its content
                            // allows.
                            __builder3.AddAttribute(104, "Width", "1px");
                            __builder3.AddAttribute(105, "DisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                                // Grid templates receive the row as object. The cast is valid
                                // because Data only holds FilterDataForEdit items.
                                var currentObj = (FilterDataForEdit)context;
                                __builder4.OpenComponent<DevExpress.Blazor.DxCheckBox<System.Boolean>>(106);
                                __builder4.AddAttribute(107, "Checked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(currentObj.Selected));
                                // The checkbox displays currentObj.Selected but does not write to
                                // it. A click only passes the new value and the row to
                                // OnValueCheckChanged, so the box shows whatever Selected holds
                                // after that handler runs and the grid re-renders.
                                __builder4.AddAttribute(108, "CheckedChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, new Action<System.Boolean>((bool value) => OnValueCheckChanged(value, currentObj)))));
                                __builder4.CloseComponent();
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(109, "\r\n                ");
                            // The command column holds the per-row edit buttons and has no header
                            // text.
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridCommandColumn>(110);
                            __builder3.AddAttribute(111, "Width", "10%");
                            __builder3.AddAttribute(112, "HeaderCellTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                // An empty paragraph fills the header cell of the command column.
                                __builder4.AddMarkupContent(113, "<p></p>");
                            }
                            ));
                            __builder3.AddAttribute(114, "CellTemplate", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                                var currentObj = (FilterDataForEdit)context;

                                // Each row's buttons depend on its IsInEditMode flag. A row being
                                // edited shows a confirm and a cancel button, and any other row
                                // shows a pencil button.
                                if (currentObj.IsInEditMode)
                                {
                                    __builder4.OpenComponent<DevExpress.Blazor.DxButton>(115);
                                    __builder4.AddAttribute(116, "RenderStyle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Light));
                                    // The check button calls StopEditingAsync with true, and the
                                    // cross button below calls it with false. The callback awaits
                                    // the task, so the re-render that follows the click happens
                                    // after StopEditingAsync has finished.
                                    __builder4.AddAttribute(117, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Func<Microsoft.AspNetCore.Components.Web.MouseEventArgs, Task>(async e => await StopEditingAsync(currentObj, true)))));
                                    __builder4.AddAttribute(118, "IconCssClass", "oi oi-check");
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(119, "\r\n                                ");
                                    __builder4.OpenComponent<DevExpress.Blazor.DxButton>(120);
                                    __builder4.AddAttribute(121, "RenderStyle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Light));
                                    __builder4.AddAttribute(122, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Func<Microsoft.AspNetCore.Components.Web.MouseEventArgs, Task>(async e => await StopEditingAsync(currentObj, false)))));
                                    __builder4.AddAttribute(123, "IconCssClass", "oi oi-circle-x");
                                    __builder4.CloseComponent();
                                }
                                else
                                {
                                    __builder4.OpenComponent<DevExpress.Blazor.DxButton>(124);
                                    __builder4.AddAttribute(125, "RenderStyle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Light));
                                    // The pencil button passes the mouse event and the row to
                                    // OnEditButtonClick, which must set the row's edit state for
                                    // the buttons above to appear.
                                    __builder4.AddAttribute(126, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((e) => OnEditButtonClick(e, currentObj)))));
                                    __builder4.AddAttribute(127, "IconCssClass", "oi oi-pencil");
                                    __builder4.CloseComponent();
                                }
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(128, "\r\n                ");
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(129);
                            // Plain text column showing the row's Caption, with a header read from
                            // L with key Filter.ColumnName.
                            __builder3.AddAttribute(130, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Caption"));
                            __builder3.AddAttribute(131, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(L!["Filter.ColumnName"]));
                            __builder3.AddAttribute(132, "Width", "20%");
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(133, "\r\n                ");
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(134);
                            // Column for the filter operator. An editing row shows a drop-down of
                            // operator names, and any other row shows FilterStr as text.
                            __builder3.AddAttribute(135, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("FilterStr"));
                            __builder3.AddAttribute(136, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(L!["Filter.Filter"]));
                            __builder3.AddAttribute(137, "Width", "15%");
                            __builder3.AddAttribute(138, "DisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                                var currentObj = (FilterDataForEdit)context;

                                if (currentObj.IsInEditMode)
                                {
                                    // The drop-down lists the strings in FilterTypeList and is
                                    // bound two-way to FilterStr. Picking an entry writes
                                    // FilterStr on the row object itself, not on a copy.
                                    __builder4.OpenComponent<DevExpress.Blazor.DxComboBox<System.String, System.String>>(139);
                                    __builder4.AddAttribute(140, "Data", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<System.String>>(FilterTypeList));
                                    __builder4.AddAttribute(141, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(currentObj.FilterStr));
                                    __builder4.AddAttribute(142, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.String>(this, __value => currentObj.FilterStr = __value, currentObj.FilterStr))));
                                    __builder4.AddAttribute(143, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<System.String>>>(() => currentObj.FilterStr));
                                    __builder4.CloseComponent();
                                    // SetFilterType(currentObj) runs inside rendering, once for
                                    // every render of an editing row, not only when the choice
                                    // changes. After ValueChanged writes FilterStr and the
                                    // component re-renders, this call sees the row with the new
                                    // FilterStr.
                                    SetFilterType(currentObj);
                                }
                                else
                                {
                                    __builder4.OpenElement(144, "div");
                                    // Outside edit mode the operator is only text, so FilterStr
                                    // cannot change from this cell.
                                    __builder4.AddContent(145, currentObj.FilterStr);
                                    __builder4.CloseElement();
                                }
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(146, "\r\n                ");
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(147);
                            __builder3.AddAttribute(148, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("FilterValue1"));
                            __builder3.AddAttribute(149, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(L!["Filter.FilterValue1"]));
                            __builder3.AddAttribute(150, "Width", "200px");
                            __builder3.AddAttribute(151, "DisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                                var currentObj = (FilterDataForEdit)context;

                                // The first value column gives an editor only to an editing row
                                // whose Filter is not MinusOne. With MinusOne, or when not
                                // editing, the cell falls to the else branch and shows
                                // FilterValue1 as clipped text.
                                if (currentObj.IsInEditMode && currentObj.Filter != FilterOperandType.MinusOne)
                                {
                                    // InList and NotInList take several values, so they get a
                                    // multi-select. Every other operator gets a single-choice
                                    // combo box.
                                    if (currentObj.Filter == FilterOperandType.InList || currentObj.Filter == FilterOperandType.NotInList)
                                    {
                                        __builder4.OpenComponent<NavMultiSelect<ComboboxItem>>(152);
                                        // GetFieldValues(currentObj.FieldName) is called each time
                                        // this cell renders, and supplies the candidate values for
                                        // this row's field only.
                                        __builder4.AddAttribute(153, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<ComboboxItem>>(GetFieldValues(currentObj.FieldName)));
                                        __builder4.AddAttribute(154, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(L!["Filter.SelectValue"]));
                                        __builder4.AddAttribute(155, "OnSelectionChange", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<List<ComboboxItem>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<List<ComboboxItem>>(this, new Action<List<ComboboxItem>>((selectedItems) =>
                                        {
                                            // The chosen items and the row are passed to
                                            // HandleSelectedItemsChanged. This multi-select has no
                                            // write-back of its own, so SelectedFilterValues only
                                            // changes if that handler changes it.
                                            HandleSelectedItemsChanged(selectedItems, currentObj);
                                        }))));
                                        // Unlike the multi-selects in tab 0, this one sets a fixed
                                        // width of 200, matching the 200px column, and keeps the
                                        // same 250 by 200 drop-down size.
                                        __builder4.AddAttribute(156, "Width", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(200));
                                        __builder4.AddAttribute(157, "DropDownWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(250));
                                        __builder4.AddAttribute(158, "DropDownHeight", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(200));
                                        __builder4.AddAttribute(159, "ChangeDisplayText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                        // The current selection shown in the multi-select comes
                                        // from the row's SelectedFilterValues.
                                        __builder4.AddAttribute(160, "SelectedItems", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<ComboboxItem>>(currentObj.SelectedFilterValues));
                                        __builder4.CloseComponent();
                                    }
                                    else
                                    {
                                        // Single-choice combo over the same candidate values.
                                        // TextFieldName and ValueFieldName make it show each
                                        // item's Text and store its Value property, not the
                                        // ComboboxItem itself, so FilterValue1 receives that Value
                                        // as an object.
                                        __builder4.OpenComponent<DevExpress.Blazor.DxComboBox<ComboboxItem, System.Object>>(161);
                                        __builder4.AddAttribute(162, "Data", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<ComboboxItem>>(GetFieldValues(currentObj.FieldName)));
                                        // With Contains filtering, typing narrows the list to
                                        // items whose text contains the typed characters anywhere,
                                        // not only at the start.
                                        __builder4.AddAttribute(163, "FilteringMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.DataGridFilteringMode>(DevExpress.Blazor.DataGridFilteringMode.Contains));
                                        __builder4.AddAttribute(164, "TagName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("tag-box"));
                                        __builder4.AddAttribute(165, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Text"));
                                        __builder4.AddAttribute(166, "ValueFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Value"));
                                        __builder4.AddAttribute(167, "DropDownWidthMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.DropDownWidthMode>(DevExpress.Blazor.DropDownWidthMode.ContentWidth));
                                        __builder4.AddAttribute(168, "ClearButtonDisplayMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.DataEditorClearButtonDisplayMode>(DevExpress.Blazor.DataEditorClearButtonDisplayMode.Auto));
                                        __builder4.AddAttribute(169, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(currentObj.FilterValue1));
                                        // Two-way binding: a pick writes the item's Value straight
                                        // into currentObj.FilterValue1, and clearing with the
                                        // clear button writes the empty value the combo reports.
                                        __builder4.AddAttribute(170, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Object>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Object>(this, __value => currentObj.FilterValue1 = __value, currentObj.FilterValue1))));
                                        __builder4.AddAttribute(171, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<System.Object>>>(() => currentObj.FilterValue1));
                                        __builder4.CloseComponent();
                                    }
                                }
                                else
                                {
                                    // The filter-value-item class from the style block limits the
                                    // span to 200px on one line with an ellipsis. The title
                                    // attribute carries the full FilterValue1, so a clipped value
                                    // can still be read as a tooltip.
                                    __builder4.OpenElement(172, "div");
                                    __builder4.AddAttribute(173, "class", "filter-value-item");
                                    __builder4.OpenElement(174, "span");
                                    __builder4.AddAttribute(175, "title", currentObj.FilterValue1);
                                    __builder4.AddContent(176, currentObj.FilterValue1);
                                    __builder4.CloseElement();
                                    __builder4.CloseElement();
                                }
                            }
                            ));
                            __builder3.CloseComponent();
                            __builder3.AddMarkupContent(177, "\r\n                ");
                            __builder3.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(178);
                            // Column for the second value, which only some operators use.
                            __builder3.AddAttribute(179, "Field", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("FilterValue2"));
                            __builder3.AddAttribute(180, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(L!["Filter.FilterValue2"]));
                            __builder3.AddAttribute(181, "Width", "200px");
                            __builder3.AddAttribute(182, "DisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<System.Object>)((context) => (__builder4) => {
                                var currentObj = (FilterDataForEdit)context;

                                // Only Between and NotBetween on an editing row get a second
                                // editor. For every other operator, and outside edit mode, the
                                // cell shows FilterValue2 as plain, unclipped text.
                                if (currentObj.IsInEditMode && (currentObj.Filter == FilterOperandType.Between || currentObj.Filter == FilterOperandType.NotBetween))
                                {
                                    __builder4.OpenComponent<DevExpress.Blazor.DxComboBox<ComboboxItem, System.Object>>(183);
                                    __builder4.AddAttribute(184, "Data", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<ComboboxItem>>(GetFieldValues(currentObj.FieldName)));
                                    __builder4.AddAttribute(185, "TagName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("tag-box"));
                                    // The literal text ComboboxItem is shown in the empty box. The
                                    // FilterValue1 combo sets no NullText.
                                    __builder4.AddAttribute(186, "NullText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("ComboboxItem"));
                                    __builder4.AddAttribute(187, "DropDownWidthMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.DropDownWidthMode>(DevExpress.Blazor.DropDownWidthMode.ContentWidth));
                                    __builder4.AddAttribute(188, "FilteringMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.DataGridFilteringMode>(DevExpress.Blazor.DataGridFilteringMode.Contains));
                                    __builder4.AddAttribute(189, "TextFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Text"));
                                    __builder4.AddAttribute(190, "ValueFieldName", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Value"));
                                    __builder4.AddAttribute(191, "ClearButtonDisplayMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.DataEditorClearButtonDisplayMode>(DevExpress.Blazor.DataEditorClearButtonDisplayMode.Auto));
                                    __builder4.AddAttribute(192, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(currentObj.FilterValue2));
                                    // Same binding as the first value: a pick stores the chosen
                                    // item's Value into currentObj.FilterValue2.
                                    __builder4.AddAttribute(193, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Object>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.Object>(this, __value => currentObj.FilterValue2 = __value, currentObj.FilterValue2))));
                                    __builder4.AddAttribute(194, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<System.Object>>>(() => currentObj.FilterValue2));
                                    __builder4.CloseComponent();
                                }
                                else
                                {
                                    __builder4.OpenElement(195, "div");
                                    __builder4.AddContent(196, currentObj.FilterValue2);
                                    __builder4.CloseElement();
                                }
                            }
                            ));
                            __builder3.CloseComponent();
                        }
                        ));
                        // After the grid renders, Blazor stores the grid instance in Grid. Grid is
                        // only assigned once tab 1 has rendered, so code that reads Grid before
                        // then gets whatever value it held before.
                        __builder2.AddComponentReferenceCapture(197, (__value) => {
                            Grid = (DevExpress.Blazor.DxDataGrid<FilterDataForEdit>)__value;
                        }
                        );
                        __builder2.CloseComponent();
                        __builder2.CloseElement();
                        break;
                    // Any index other than 0 or 1 draws no content under the tabs.
                    default:
                        break;
                }
            }
            ));
            // Footer with two small outline buttons: a secondary one that calls
            // OnDeleteFilterButtonClick and a primary one that calls OnFilterClick.
            __builder.AddAttribute(198, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DevExpress.Blazor.DxButton>(199);
                __builder2.AddAttribute(200, "SizeMode", (DevExpress.Blazor.SizeMode?)(DevExpress.Blazor.SizeMode.Small));
                __builder2.AddAttribute(201, "RenderStyle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Secondary));
                __builder2.AddAttribute(202, "RenderStyleMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyleMode>(DevExpress.Blazor.ButtonRenderStyleMode.Outline));
                __builder2.AddAttribute(203, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnDeleteFilterButtonClick)));
                // Button text read from L with key Filter.CancelFilter. This button is always
                // enabled.
                __builder2.AddAttribute(204, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(L["Filter.CancelFilter"]));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(205, "\r\n        ");
                __builder2.OpenComponent<DevExpress.Blazor.DxButton>(206);
                __builder2.AddAttribute(207, "SizeMode", (DevExpress.Blazor.SizeMode?)(DevExpress.Blazor.SizeMode.Small));
                __builder2.AddAttribute(208, "RenderStyle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyle>(DevExpress.Blazor.ButtonRenderStyle.Primary));
                __builder2.AddAttribute(209, "RenderStyleMode", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.ButtonRenderStyleMode>(DevExpress.Blazor.ButtonRenderStyleMode.Outline));
                __builder2.AddAttribute(210, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnFilterClick)));
                __builder2.AddAttribute(211, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(L["Filter.ApplyFilter"]));
                // The apply button is enabled or disabled by FilterButtonEnabled as read on this
                // render, so the component must re-render after that value changes.
                __builder2.AddAttribute(212, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(FilterButtonEnabled));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            // Blank lines kept between the popup and the style block.
            __builder.AddMarkupContent(213, "\r\n\r\n");
            // Style rules placed after the popup. filter-value-item clips value cells to one line
            // with an ellipsis, div.scroll gives the pivot tab a fixed 350px scrolling box, and
            // the last rule sets the footer height to 65px. That last rule only applies inside an
            // element with the nav-popup-filter class, which the popup gets from its CssClass.
            __builder.AddMarkupContent(214, @"<style>
    .filter-value-item {
        max-height: 20px;
        min-height: 10px;
        overflow: hidden;
        white-space: nowrap;
        display: inline-block;
        text-overflow: ellipsis;
        min-width: 100px;
        max-width: 200px;
    }

    .checkbox-size {
        width: 20px;
        height: 20px;
    }

    div.scroll {
        height: 350px;
        overflow-x: hidden;
        overflow-y: auto;
        text-align: center;
        padding: 20px;
    }

    .nav-popup-filter .modal-footer {
        height: 65px;
    }
</style>");
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
