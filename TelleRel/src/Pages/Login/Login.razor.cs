/*
 * Renders the login page by building the Blazor render tree by hand, using inherited members for
 * the localizer, user state, view model, company lists and handlers. The layout is a two-column
 * Bootstrap grid. One column holds a background image and is hidden on small screens. The other
 * holds the logo, heading, an optional error message, username and password boxes, an optional
 * company multi-select and a sign-in button. The text boxes write straight into LoginViewModel
 * through their TextChanged callbacks, the button calls SubmitForm, and the stylesheet for the
 * page's classes is emitted as raw markup after the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Enums;
using TelleRel.Shared.Components;
using TelleRel.Shared.Components.Popups;
using TelleRel.Shared.Components.Popups.Filter.Model;

namespace TelleRel.Pages.Login;

/// <summary>
/// The route attribute makes this class the /login page, and all of its output comes from the
/// BuildRenderTree override below.
/// </summary>
[Route("/login")]
public class Login : LoginBase
{
    /// <summary>
    /// CSS for classes used in the layout below, such as login, bg-image, login-textbox, btn-login
    /// and login-error; the last AddMarkupContent call writes it into the page after the form.
    /// </summary>
    private const string LoginStyles =
        "<style>\r\n    .login {\r\n        min-height: 100vh;\r\n    }\r\n\r\n    .company-multiselect {\r\n        background: #F2F4F9;\r\n        height: 40px;\r\n        border-radius: 0;\r\n        border: 1px solid #ced4da;\r\n        color: #A7A7A7;\r\n        justify-content: start !important;\r\n    }\r\n\r\n    .bg-image {\r\n        background-image: url('img/loginImg.jpg');\r\n        background-size: cover;\r\n        background-position: center;\r\n    }\r\n\r\n    .login-heading {\r\n        font-weight: 300;\r\n    }\r\n\r\n    .btn-login {\r\n        font-size: 0.9rem;\r\n        letter-spacing: 0.05rem;\r\n        padding: 0.75rem 1rem;\r\n        background-color: #0090FF;\r\n    }\r\n\r\n    .label-style {\r\n        font-family: 'Segoe UI';\r\n        font-weight: 600;\r\n        font-size: 12px;\r\n        line-height: 16px;\r\n        color: #858585;\r\n    }\r\n\r\n    .login-textbox {\r\n        background: #F2F4F9;\r\n        height: 40px;\r\n        border-radius: 0;\r\n    }\r\n\r\n        .login-textbox::placeholder {\r\n            color: #A7A7A7\r\n        }\r\n\r\n    .login-error {\r\n        color: #373434;\r\n        text-align: center;\r\n        font-size: 20px;\r\n        font-weight: 400;\r\n    }\r\n</style>";

    /// <summary>
    /// Sequence numbers are literals that increase in source order, and Blazor's diff matches
    /// frames by them. Each number must stay unique and stable between renders, so new frames need
    /// new numbers rather than a shift of existing ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "container-fluid ps-md-0");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row g-0");
        // Static left column: the background image, hidden below the md breakpoint by d-none
        // d-md-flex, with a semi-transparent blue overlay on top.
        builder.AddMarkupContent(4, "<div class=\"d-none d-md-flex col-lg-7 bg-image\" style=\"padding: 0\"><div class=\"col-lg-12\" style=\"background-color: rgba(0, 100, 255, 0.3);width:100%\"></div></div>\r\n        ");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "col-sm-12 col-lg-5");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "login d-flex align-items-center py-5");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "container");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "row");
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "col-md-9 col-lg-8 mx-auto");
        builder.AddMarkupContent(15, "<div style=\"text-align:center;margin:20px 0\"><img src=\"img/logo_mind_navigator_logo.svg\"></div>\r\n                            ");

        builder.OpenElement(16, "h3");
        builder.AddAttribute(17, "class", "login-heading mb-4");
        builder.AddAttribute(18, "style", "margin:auto;text-align:center");
        builder.AddContent(19, L["Login.SignIn"]);
        builder.CloseElement();

        // Checked on every render, so the error appears only while UserState reports errors. Its
        // sequence numbers 20 to 22 stay reserved even when the block is skipped, which keeps the
        // later frames matched.
        if (UserState.Value.HasErrors)
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "login-error");
            builder.AddContent(22, UserState.Value.ErrorMessage);
            builder.CloseElement();
        }

        // The form has no submit handler; signing in goes through the button's Click callback.
        builder.OpenElement(23, "form");

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "form-floating mb-3");
        builder.OpenElement(26, "label");
        builder.AddAttribute(27, "class", "label-style");
        builder.AddContent(28, L["Login.Username"]);
        builder.AddContent(29, "*");
        builder.CloseElement();
        builder.AddMarkupContent(30, "\r\n                                    ");
        // Text, TextChanged and TextExpression together form a two-way binding: the box shows
        // LoginViewModel.Username, each edit writes back to it, and the expression tells the
        // component which field it is bound to.
        builder.OpenComponent<DxTextBox>(31);
        builder.AddAttribute(32, "NullText", (string)L["Login.Username"]);
        builder.AddAttribute(33, "InputCssClass", "login-textbox");
        builder.AddAttribute(34, "Text", LoginViewModel.Username);
        builder.AddAttribute(35, "TextChanged", EventCallback.Factory.Create<string>(this, value => LoginViewModel.Username = value));
        builder.AddAttribute(36, "TextExpression", (Expression<Func<string>>)(() => LoginViewModel.Username));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(37, "\r\n                                ");

        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "class", "form-floating mb-3");
        builder.OpenElement(40, "label");
        builder.AddAttribute(41, "class", "label-style");
        builder.AddContent(42, L["Login.Password"]);
        builder.AddContent(43, "*");
        builder.CloseElement();
        builder.AddMarkupContent(44, "\r\n                                    ");
        builder.OpenComponent<DxTextBox>(45);
        // Password mode masks the typed characters, and the binding works as for the username box.
        builder.AddAttribute(46, "Password", true);
        builder.AddAttribute(47, "NullText", (string)L["Login.Password"]);
        builder.AddAttribute(48, "InputCssClass", "login-textbox");
        builder.AddAttribute(49, "Text", LoginViewModel.Password);
        builder.AddAttribute(50, "TextChanged", EventCallback.Factory.Create<string>(this, value => LoginViewModel.Password = value));
        builder.AddAttribute(51, "TextExpression", (Expression<Func<string>>)(() => LoginViewModel.Password));
        builder.CloseComponent();
        builder.CloseElement();

        // The company selector is rendered only for the Nav ERP type, so for other types no
        // company is picked on this page.
        if (NavConfig.ErpType == ErpType.Nav)
        {
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "form-floating mb-3");
            builder.OpenElement(54, "label");
            builder.AddAttribute(55, "class", "label-style");
            builder.AddContent(56, L["Login.Company"]);
            builder.AddContent(57, "*");
            builder.CloseElement();
            builder.AddMarkupContent(58, "\r\n                                        ");
            builder.OpenComponent<NavMultiSelect<ComboboxItem>>(59);
            builder.AddAttribute(60, "Items", Companies);
            builder.AddAttribute(61, "SelectedItems", SelectedCompanies);
            builder.AddAttribute(62, "Placeholder", (string)L["Login.SelectCompany"]);
            // Selection changes go to OnCompanySelectionChanged as a List<ComboboxItem>.
            builder.AddAttribute(63, "OnSelectionChange", EventCallback.Factory.Create<List<ComboboxItem>>(this, OnCompanySelectionChanged));
            builder.AddAttribute(64, "EnableFullWidth", true);
            builder.AddAttribute(65, "ChangeDisplayText", true);
            builder.AddAttribute(66, "CustomCssClass", "company-multiselect");
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.OpenElement(67, "div");
        builder.AddAttribute(68, "class", "d-grid");
        builder.OpenComponent<DxButton>(69);
        // The button is disabled while UserState reports loading, so a sign-in in progress cannot
        // be submitted again.
        builder.AddAttribute(70, "Enabled", !UserState.Value.IsLoading);
        builder.AddAttribute(71, "SizeMode", (SizeMode?)SizeMode.Small);
        builder.AddAttribute(72, "Text", (string)L["Login.SignIn"]);
        // SubmitForm is wrapped with this component as the receiver, so Blazor re-renders the page
        // after the handler completes.
        builder.AddAttribute(73, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitForm));
        builder.AddAttribute(74, "CssClass", "btn btn-lg btn-block btn-login fw-bold mb-2");
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement(); // form
        builder.CloseElement(); // col-md-9
        builder.CloseElement(); // row
        builder.CloseElement(); // container
        builder.CloseElement(); // login
        builder.CloseElement(); // col-lg-5
        builder.CloseElement(); // row g-0
        builder.CloseElement(); // container-fluid

        builder.AddMarkupContent(75, "\r\n\r\n\r\n");
        // The styles are added as raw, unescaped markup, so the constant must stay valid HTML.
        builder.AddMarkupContent(76, LoginStyles);
    }
}
