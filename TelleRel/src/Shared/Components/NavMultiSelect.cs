/*
 * Implements a dropdown multi-select: a button shows a summary of the chosen items, and clicking
 * it toggles a panel with a search box and a checkbox list. Typing filters Items
 * case-insensitively into a separate list. Checking items replaces SelectedItems and raises
 * OnSelectionChange. On initialization the component registers its root element id and a
 * DotNetObjectReference with a script function. Script can then call InvokeClickEvent, which
 * closes the panel, clears the search and reports the selection again. Dispose releases that
 * reference.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using TelleRel.Shared.Components.Popups.Filter.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelleRel.Shared.Components
{
    /// <summary>
    /// T appears only in the type of _objRef; the items are always ComboboxItem.
    /// </summary>
    public class NavMultiSelect<T> : ComponentBase, IDisposable
    {
        [Parameter]
        public int Width { get; set; } = 200;

        /// <summary>
        /// When true, both the button and the panel are 100% wide, and Width and DropDownWidth are
        /// ignored.
        /// </summary>
        [Parameter]
        public bool EnableFullWidth { get; set; } = false;

        [Parameter]
        public int DropDownWidth { get; set; } = 200;

        /// <summary>
        /// Becomes the list box's max-height in pixels, through ListBoxStyle.
        /// </summary>
        [Parameter]
        public int DropDownHeight { get; set; } = 200;

        /// <summary>
        /// The backing list is also what FilteredItems returns whenever the search text is blank.
        /// </summary>
        [Parameter]
        public List<ComboboxItem> Items
        {
            get => _items;
            set => _items = value;
        }

        /// <summary>
        /// Passed to the list box as its Values. Each change replaces it with a new list, and
        /// initialization can replace it with SelectedPivotFilterItems.
        /// </summary>
        [Parameter]
        public List<ComboboxItem> SelectedItems { get; set; }

        [Parameter]
        public string Placeholder { get; set; }

        /// <summary>
        /// Receives a new list built with ToList, both after each list box change and when script
        /// closes the panel.
        /// </summary>
        [Parameter]
        public EventCallback<List<ComboboxItem>> OnSelectionChange { get; set; }

        /// <summary>
        /// Receives the button's display text as it was at the moment of the click.
        /// </summary>
        [Parameter]
        public EventCallback<object> OnClicked { get; set; }

        [Parameter]
        public string IconCssClass { get; set; }

        /// <summary>
        /// When false, the button always shows Placeholder or the localized default, even when
        /// items are selected.
        /// </summary>
        [Parameter]
        public bool ChangeDisplayText { get; set; }

        /// <summary>
        /// Read only in OnInitializedAsync; a non-null, non-empty list replaces SelectedItems once.
        /// </summary>
        [Parameter]
        public List<ComboboxItem> SelectedPivotFilterItems { get; set; }

        [Parameter]
        public string CustomCssClass { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }

        [Inject]
        public INavLocalizer L { get; set; }

        private List<ComboboxItem> _items;
        private List<ComboboxItem> _filteredItems;
        private DotNetObjectReference<NavMultiSelect<T>> _objRef;

        /// <summary>
        /// Built as "nms-" plus the GUID with its dashes removed, giving 32 hex digits. It is the
        /// root div's id and the key handed to script.
        /// </summary>
        private string Id { get; set; }
        private string SearchText { get; set; }
        private List<ComboboxItem> FilteredItems
        {
            // With blank search text this returns Items itself, so a stale _filteredItems from an
            // earlier search is ignored until new non-blank text recomputes it.
            get => string.IsNullOrWhiteSpace(SearchText) ? Items : _filteredItems;
            set => _filteredItems = value;
        }
        /// <summary>
        /// Drives the panel's "show" class and the button's aria-expanded value.
        /// </summary>
        private bool _visible;
        private string DisplayText
        {
            // With ChangeDisplayText set and items "A" and "B" selected, this gives "A, B". With
            // four items it gives "4 " plus the localized ItemsSelected text. With no selection,
            // or with the flag off, it falls back to Placeholder or, if that is blank, the
            // localized NoItemsSelected text.
            get => ChangeDisplayText && SelectedItems != null && SelectedItems.Any()
                ? SelectedItems.Count() > 3 ? $"{SelectedItems.Count()} {L["MultiSelect.ItemsSelected"]}" : String.Join(", ", SelectedItems.Select(x => x.Text))
                : string.IsNullOrWhiteSpace(Placeholder) ? L["MultiSelect.NoItemsSelected"] : Placeholder;
        }

        private string CssClass => "nav-multi-select dropdown-menu" + (_visible ? " show" : "");
        /// <summary>
        /// The dropdown-toggle caret class is added only when no icon is set; CustomCssClass is
        /// appended in both cases.
        /// </summary>
        private string ButtonCssClass => string.IsNullOrWhiteSpace(IconCssClass) ? "btn btn-secondary btn-sm btn-wrap-text dropdown-toggle btn-width " + CustomCssClass : "btn btn-secondary btn-sm btn-wrap-text btn-width " + CustomCssClass;
        private string ListBoxStyle => $"max-height: {DropDownHeight}px";

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "id", Id);
            __builder.AddAttribute(2, "class", "dropdown");
            __builder.OpenComponent<DxButton>(3);
            __builder.AddAttribute(4, "Text", DisplayText);
            __builder.AddAttribute(5, "IconCssClass", IconCssClass);
            __builder.AddAttribute(6, "IconPosition", (object)(ButtonIconPosition.AfterText));
            __builder.AddAttribute(7, "RenderStyle", (object)(ButtonRenderStyle.None));
            __builder.AddAttribute(8, "CssClass", ButtonCssClass);
            __builder.AddAttribute(9, "data-toggle", "dropdown");
            __builder.AddAttribute(10, "aria-haspopup", "true");
            __builder.AddAttribute(11, "aria-expanded", _visible ? "true" : "false");
            // DisplayText is evaluated at click time and handed to OnButtonClick.
            __builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs e) => OnButtonClick(DisplayText)));
            __builder.CloseComponent();
            __builder.AddMarkupContent(13, "\r\n    ");
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "class", CssClass);
            __builder.OpenComponent<DxTextBox>(16);
            __builder.AddAttribute(17, "NullText", (string)(L["MultiSelect.SearchText"]));
            __builder.AddAttribute(18, "Text", SearchText);
            __builder.AddAttribute(19, "TextChanged", EventCallback.Factory.Create<string>(this, (Action<string>)(OnTextChanged)));
            __builder.AddAttribute(20, "ClearButtonDisplayMode", (object)(DataEditorClearButtonDisplayMode.Auto));
            __builder.CloseComponent();
            __builder.AddMarkupContent(21, "\r\n\r\n        ");
            __builder.OpenComponent<DxListBox<ComboboxItem, ComboboxItem>>(22);
            // Data follows FilteredItems, so a search narrows the visible rows while Values stays
            // SelectedItems.
            __builder.AddAttribute(23, "Data", FilteredItems);
            __builder.AddAttribute(24, "ValuesChanged", EventCallback.Factory.Create<IEnumerable<ComboboxItem>>(this, (Func<IEnumerable<ComboboxItem>, Task>)(values => ValuesChanged(values))));
            __builder.AddAttribute(25, "ShowCheckboxes", true);
            __builder.AddAttribute(26, "SelectionMode", (object)(ListBoxSelectionMode.Multiple));
            __builder.AddAttribute(27, "Values", SelectedItems);
            __builder.AddAttribute(28, "ListRenderMode", (object)(ListRenderMode.Entire));
            __builder.AddAttribute(29, "SizeMode", (object)((SizeMode?)SizeMode.Small));
            // Rows show each ComboboxItem's Text property.
            __builder.AddAttribute(30, "TextFieldName", "Text");
            __builder.AddAttribute(31, "style", ListBoxStyle);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(32, "\r\n\r\n\r\n");
            // Panel and button widths are written into this style block on every render: 100%
            // under EnableFullWidth, otherwise DropDownWidth and Width in pixels.
            __builder.OpenElement(33, "style");
            __builder.AddMarkupContent(34, "\r\n    .btn-wrap-text {\r\n        overflow: hidden;\r\n        white-space: nowrap;\r\n        display: inline-block;\r\n        text-overflow: ellipsis;\r\n    }\r\n\r\n    .nav-multi-select {\r\n        width: ");
            __builder.AddContent(35, EnableFullWidth ? "100%" : $"{DropDownWidth}px");
            __builder.AddMarkupContent(36, ";\r\n    }\r\n\r\n    .btn-width {\r\n        width: ");
            __builder.AddContent(37, EnableFullWidth ? "100%" : $"{Width}px");
            __builder.AddMarkupContent(38, ";\r\n    }\r\n");
            __builder.CloseElement();
        }

        protected override Task OnParametersSetAsync()
        {
            return base.OnParametersSetAsync();
        }

        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            return base.OnAfterRenderAsync(firstRender);
        }

        protected override Task OnInitializedAsync()
        {
            Id = "nms-" + Guid.NewGuid().ToString().Replace("-", string.Empty);
            _objRef = DotNetObjectReference.Create(this);
            // Passes the element id together with the reference through which script can call
            // InvokeClickEvent.
            JsRuntime.InvokeAsync<object>("navigatorInterop.addClickEvent", new object[] { Id, _objRef });

            // An empty or null pivot list leaves the SelectedItems parameter as given.
            if (SelectedPivotFilterItems != null && SelectedPivotFilterItems.Any())
                SelectedItems = SelectedPivotFilterItems;

            return base.OnInitializedAsync();
        }

        [JSInvokable]
        public async Task InvokeClickEvent()
        {
            // Clears the search so the next opening shows the full list.
            SearchText = null;
            _visible = false;

            if (OnSelectionChange.HasDelegate)
                await OnSelectionChange.InvokeAsync(SelectedItems?.ToList());

            // Needed because a call arriving from script is not a Blazor UI event and triggers no
            // re-render of its own.
            StateHasChanged();
        }

        public void OnButtonClick(object currentObj)
        {
            SearchText = null;
            // Every click toggles the panel and resets the search, so the panel always opens
            // unfiltered.
            _visible = !_visible;

            if (OnClicked.HasDelegate)
            {
                OnClicked.InvokeAsync(currentObj);
            }
        }

        public void Dispose()
        {
            // After disposal script can no longer call back into this instance.
            _objRef?.Dispose();
        }

        private void OnTextChanged(string text)
        {
            SearchText = text;
            if (!string.IsNullOrWhiteSpace(text))
            {
                // Case-insensitive substring match on Text: "ab" matches both "Cab" and "ABC". For
                // blank text _filteredItems is left untouched.
                FilteredItems = Items.FindAll(s => s.Text.ToString().ToLower().Contains(text, StringComparison.OrdinalIgnoreCase));
            }

            StateHasChanged();
        }

        private async Task ValuesChanged(IEnumerable<ComboboxItem> values)
        {
            // Materializes the list box values into a new list that becomes SelectedItems.
            SelectedItems = values.ToList();

            if (OnSelectionChange.HasDelegate)
                await OnSelectionChange.InvokeAsync(SelectedItems?.ToList());
        }

        /// <summary>
        /// Returns the selected items first and then the rest, each group kept in list order, with
        /// matching done by Equals. When SelectedItems is null, the same list instance is returned.
        /// </summary>
        private List<ComboboxItem> GetSortedItems(List<ComboboxItem> list)
        {
            List<ComboboxItem> items;
            if (SelectedItems != null)
            {
                items = new List<ComboboxItem>();
                foreach (var item in list)
                {
                    if (SelectedItems.FirstOrDefault(x => x.Equals(item)) != null)
                        items.Add(item);
                }

                foreach (var item in list)
                {
                    if (SelectedItems.FirstOrDefault(x => x.Equals(item)) == null)
                        items.Add(item);
                }
            }
            else
                items = list;

            return items;
        }
    }
}
