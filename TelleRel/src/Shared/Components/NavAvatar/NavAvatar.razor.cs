/*
 * Renders a circular avatar by building the render tree by hand. It shows an image when Source is
 * set, a default image when neither Source nor Initials is set, and otherwise a div with the
 * initials centered inside it. Every variant is followed by a style block. That block applies the
 * colors and Size-based dimensions only to elements carrying this instance's data-id, so several
 * avatars on one page keep separate rules. Id is replaced in OnParametersSet, which runs before
 * each render caused by new parameters.
 */
#nullable enable

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;

namespace TelleRel.Shared.Components.NavAvatar
{
  public class NavAvatar : ComponentBase
  {

    [Parameter]
    public int Size { get; set; }

    [Parameter]
    public string? Source { get; set; } = default;

    [Parameter]
    public string? Initials { get; set; } = default;

    [Parameter]
    public string? AlternativeText { get; set; } = default;

    [Parameter]
    public string BackgroundColor { get; set; } = "#ccc";

    [Parameter]
    public string TextColor { get; set; } = "#000";

    /// <summary>
    /// Links the rendered element and its style selectors through the data-id attribute; it is null
    /// until parameters are first set.
    /// </summary>
    protected string? Id;

    protected override void OnParametersSet()
    {
      // A fresh GUID each time means the attributes and the selectors change on every parameter
      // update, but both are written in the same render, so they stay matched.
      Id = Guid.NewGuid().ToString();
      base.OnParametersSet();
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
      // Source takes priority over Initials, and a whitespace-only value counts as missing for
      // both.
      if (!string.IsNullOrWhiteSpace(Source))
      {
        __builder.OpenElement(0, "img");
        __builder.AddAttribute(1, "data-id", Id);
        __builder.AddAttribute(2, "class", "border rounded-circle avatar-size");
        __builder.AddAttribute(3, "src", Source);
        __builder.AddAttribute(4, "alt", AlternativeText!);
        __builder.CloseElement();
      }
      else
      {
        // With no Source and no usable Initials, a fixed default image is shown instead.
        if (string.IsNullOrWhiteSpace(Initials))
        {
          __builder.OpenElement(5, "img");
          __builder.AddAttribute(6, "data-id", Id);
          __builder.AddAttribute(7, "class", "border rounded-circle avatar-size");
          __builder.AddAttribute(8, "src", "/img/default_avatar.png");
          __builder.CloseElement();
        }
        else
        {
          __builder.OpenElement(9, "div");
          __builder.AddAttribute(10, "data-id", Id);
          __builder.AddAttribute(11, "class", "border avatar avatar-size");
          __builder.OpenElement(12, "span");
          __builder.AddAttribute(13, "data-id", Id);
          __builder.AddAttribute(14, "class", "avatar-initials");
          __builder.AddContent(15, Initials);
          __builder.CloseElement();
          __builder.CloseElement();
        }
      }
      // The style element is emitted after every branch. The .avatar rule matches only the
      // initials div, because neither img has the avatar class.
      __builder.OpenElement(16, "style");
      __builder.AddMarkupContent(17, "\r\n    .avatar[data-id=\"");
      __builder.AddContent(18, Id);
      __builder.AddMarkupContent(19, "\"] {\r\n        display: inline-block;\r\n        vertical-align: middle;\r\n        position: relative;\r\n        background-color: ");
      __builder.AddContent(20, BackgroundColor);
      __builder.AddMarkupContent(21, ";\r\n        color: ");
      __builder.AddContent(22, TextColor);
      __builder.AddMarkupContent(23, ";\r\n        border-radius: 50%;\r\n    }\r\n\r\n    .avatar-size[data-id=\"");
      __builder.AddContent(24, Id);
      __builder.AddMarkupContent(25, "\"] {\r\n        width: ");
      __builder.AddContent(26, Size);
      __builder.AddMarkupContent(27, "px;\r\n        height: ");
      __builder.AddContent(28, Size);
      __builder.AddMarkupContent(29, "px;\r\n    }\r\n\r\n    .avatar-initials[data-id=\"");
      __builder.AddContent(30, Id);
      __builder.AddMarkupContent(31, "\"] {\r\n        font-size: ");
      // Integer division halves Size for the initials font, so Size 45 gives 22px and Size 0 gives
      // 0px.
      __builder.AddContent(32, Size / 2);
      __builder.AddMarkupContent(33, "px;\r\n        left: 50%;\r\n        position: absolute;\r\n        top: 50%;\r\n        transform: translate(-50%, -50%);\r\n    }\r\n");
      __builder.CloseElement();
    }
  }

}
