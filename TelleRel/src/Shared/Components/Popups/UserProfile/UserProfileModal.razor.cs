/*
 * A Blazor component that draws a DevExpress popup by hand, where the user can view, replace or
 * remove their profile photo. OnParametersSet reads the user from the Fluxor UserState and turns
 * the stored photo bytes into a JPEG data URI. That URI is the only state the form shows and the
 * handlers change. Picking a file resizes it and replaces the URI, and the trash button clears it.
 * The store is untouched until Save, which compares the URI with the stored photo, calls
 * UserFacade and then raises OnClose with false, as Cancel does.
 */
using BlazorInputFile;
using DevExpress.Blazor;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.Commands.UserProfile;
using NavSmartLib.Shared.Models.DTOs;
using TelleRel.Store.UserUseCase;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace TelleRel.Shared.Components.Popups.UserProfile
{
    public class UserProfileModal : ComponentBase
    {
        #region Parameters

        /// <summary>
        /// Показывает было ли открыто модальное окно.
        /// </summary>
        [Parameter]
        public bool PopupVisible { get; set; }

        /// <summary>
        /// Событие закрытия модального окна с состоянием окна.
        /// </summary>
        [Parameter]
        public EventCallback<bool> OnClose { get; set; }

        #endregion Parameters

        #region Service

        /// <summary>
        /// Gives the localized text for the header, labels and buttons, looked up by key strings
        /// such as "Common.Save".
        /// </summary>
        [Inject]
        public INavLocalizer L { get; set; }

        [Inject]
        public UserFacade UserFacade { get; set; }

        /// <summary>
        /// Read in OnParametersSet and again in SaveProfile, where the current store value is read
        /// directly instead of the cached user field.
        /// </summary>
        [Inject]
        public IState<UserState> UserState { get; set; }

        #endregion Service

        /// <summary>
        /// Copy of UserState.Value.User taken on each parameter set; it may be null, and then no
        /// photo is loaded.
        /// </summary>
        private UserDto user { get; set; }

        /// <summary>
        /// Сохраняет картинку для отображения в модальном окне.
        /// </summary>
        private string imageDataUri;

        /// <summary>
        /// Emitted as a plain style element after the popup, so its selectors, including the bare
        /// hr and .modal-body rules, apply to the whole page while this component is rendered.
        /// </summary>
        private const string ProfileStyles = @"<style>
    .modal-body {
        padding: inherit;
    }

    .modal > .dxbs-popup {
        top: 18%;
    }

    .nav-popup-profile .modal-footer {
        height: 65px;
    }

    hr {
        margin-top: 1rem;
        margin-bottom: 1rem;
        border: 0;
        border-top: 1px solid rgba(0, 0, 0, 0.1);
    }

    .label_info {
        color: #00a9e6;
        border-color: #00a9e6;
        padding: .2195rem .5rem;
        font-size: .8125rem;
        line-height: 1.5;
        border-radius: .15rem;
        margin-top: 3px;
        margin-left: 3px;
    }

        .label_info:hover {
            color: #fff;
            background-color: #00a9e6;
            border-color: #00a9e6;
            cursor: pointer;
        }

    .profile_photo {
        width: 85px;
        height: 85px;
        border-radius: 50%;
        position: relative;
        overflow: hidden;
    }

        .profile_photo img {
            min-width: 100%;
            min-height: 100%;
            width: auto;
            height: auto;
            position: absolute;
            left: 50%;
            top: 50%;
            -webkit-transform: translate(-50%, -50%);
            -moz-transform: translate(-50%, -50%);
            -ms-transform: translate(-50%, -50%);
            transform: translate(-50%, -50%);
        }
</style>";

        #region Layout

        /// <summary>
        /// Sequence numbers are fixed literals that only have to rise within each method and stay
        /// the same across renders, so the diff can match frames. Gaps in the numbers are harmless.
        /// Visible follows the PopupVisible parameter, so the popup hides only when the parent
        /// passes a new value.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxPopup>(0);
            builder.AddAttribute(1, "CssClass", "nav-popup-profile");
            builder.AddAttribute(2, "Visible", PopupVisible);
            builder.AddAttribute(3, "HeaderTemplate", new RenderFragment(RenderHeader));
            builder.AddAttribute(9, "Content", new RenderFragment(RenderContent));
            builder.AddAttribute(81, "FooterTemplate", new RenderFragment(RenderFooter));
            builder.CloseComponent();
            builder.AddMarkupContent(101, ProfileStyles);
        }

        /// <summary>
        /// Заголовок модального окна.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            // The header close button runs CloseModal, the same path as Cancel.
            builder.OpenComponent<NavPopupHeader>(5);
            builder.AddAttribute(6, "Text", L["ProfileSettings.ProfileSettings"]);
            builder.AddAttribute(7, "CloseButtonClicked", EventCallback.Factory.Create(this, CloseModal));
            builder.CloseComponent();
        }

        /// <summary>
        /// Содержимое модального окна.
        /// </summary>
        private void RenderContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxFormLayout>(11);
            builder.AddAttribute(12, "style", "padding:inherit;");
            builder.AddAttribute(13, "ChildContent", new RenderFragment(RenderProfileForm));
            builder.CloseComponent();
        }

        /// <summary>
        /// Форма настройки фотографии профиля.
        /// </summary>
        private void RenderProfileForm(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(14, "<hr>");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "container");

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row");
            builder.AddAttribute(20, "style", "margin:auto;");
            builder.OpenElement(22, "a");
            builder.OpenElement(23, "strong");
            builder.AddContent(24, L["ProfileSettings.PhotoSettings"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "row");
            builder.AddAttribute(29, "style", "margin:auto;");

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "col-8");
            builder.AddAttribute(33, "style", "margin:auto;");

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "row");
            // The file input is hidden; the label below points at it through for="inputfile", so
            // clicking the label opens the picker. The accept filter limits the picker to .jpeg
            // and .jpg.
            builder.OpenComponent<InputFile>(38);
            builder.AddAttribute(39, "id", "inputfile");
            builder.AddAttribute(40, "accept", ".jpeg,.jpg");
            builder.AddAttribute(41, "hidden", true);
            // The selected entries go to HandleSelection, which replaces the preview.
            builder.AddAttribute(42, "OnChange", EventCallback.Factory.Create<IFileListEntry[]>(this, HandleSelection));
            builder.CloseComponent();
            builder.OpenElement(44, "label");
            builder.AddAttribute(45, "class", "label_info ml-0 pl-0");
            builder.AddAttribute(46, "for", "inputfile");
            builder.AddMarkupContent(47, "<span class=\"le-share_1\"></span>\n");
            builder.AddContent(48, L["ProfileSettings.UploadPhoto"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "row");
            builder.OpenComponent<DxButton>(55);
            builder.AddAttribute(56, "IconCssClass", "le-trash");
            builder.AddAttribute(57, "CssClass", "ml-0 pl-0");
            builder.AddAttribute(58, "style", "display:initial;");
            builder.AddAttribute(59, "RenderStyle", ButtonRenderStyle.None);
            builder.AddAttribute(60, "RenderStyleMode", ButtonRenderStyleMode.Text);
            // Clears only the local URI; the stored photo is removed later, in SaveProfile.
            builder.AddAttribute(61, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, RemovePhoto));
            builder.AddAttribute(62, "Text", L["ProfileSettings.RemovePhoto"]);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "col-4");
            builder.AddAttribute(68, "style", "margin:auto;");
            // A null or whitespace URI shows the default avatar path; otherwise the img shows the
            // data URI, either the stored photo or a freshly picked one.
            if (string.IsNullOrWhiteSpace(imageDataUri))
            {
                builder.AddMarkupContent(70, "<img src=\"/img/default_avatar.png\" class=\"profile_photo float-right\">");
            }
            else
            {
                builder.OpenElement(72, "img");
                builder.AddAttribute(73, "src", imageDataUri);
                builder.AddAttribute(74, "class", "profile_photo float-right");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Кнопки модального окна.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(83, "div");

            // Cancel calls no facade method, so local edits never reach the store.
            builder.OpenComponent<DxButton>(85);
            builder.AddAttribute(86, "RenderStyle", ButtonRenderStyle.Secondary);
            builder.AddAttribute(87, "RenderStyleMode", ButtonRenderStyleMode.Outline);
            builder.AddAttribute(88, "SizeMode", (SizeMode?)SizeMode.Large);
            builder.AddAttribute(89, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, CloseModal));
            builder.AddAttribute(90, "Text", L["Common.Cancel"]);
            builder.CloseComponent();

            // Save runs SaveProfile, which dispatches the changes and then closes the popup.
            builder.OpenComponent<DxButton>(92);
            builder.AddAttribute(93, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddAttribute(94, "RenderStyleMode", ButtonRenderStyleMode.Outline);
            builder.AddAttribute(95, "SizeMode", (SizeMode?)SizeMode.Large);
            builder.AddAttribute(96, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SaveProfile));
            builder.AddAttribute(97, "Text", L["Common.Save"]);
            builder.CloseComponent();

            builder.CloseElement();
        }

        #endregion Layout

        /// <summary>
        /// Runs whenever the parent passes parameters, including when PopupVisible changes, so the
        /// local URI is reset from the store and unsaved edits are lost. Example: stored bytes FF
        /// D8 FF become "data:image/jpeg;base64,/9j/".
        /// </summary>
        protected override void OnParametersSet()
        {
            // The ?. below covers a null user, which leaves the URI null and shows the default
            // avatar.
            user = UserState.Value.User;
            //Проверка строки Photo пользователя.
            imageDataUri = user?.Photo == null ? null : "data:image/jpeg;base64," + Convert.ToBase64String(user.Photo);
        }

        #region Profile Event

        /// <summary>
        /// Обработка выбранного изображение.
        /// </summary>
        private async Task HandleSelection(IFileListEntry[] files)
        {
            // Only the first selected file is used; an empty selection leaves the current preview
            // as it was.
            var rawFile = files.FirstOrDefault();
            if (rawFile != null)
            {
                var format = "image/jpeg";
                // Asks the library for a JPEG version of the image that fits within 90 by 90, so
                // the preview and the saved bytes are small.
                var imageFile = await rawFile.ToImageFileAsync(format, 90, 90);

                using MemoryStream ms = new MemoryStream();
                // Copies the resized data into memory so it can be base64-encoded. Blazor
                // re-renders after this event handler finishes, which shows the new preview.
                await imageFile.Data.CopyToAsync(ms);
                this.imageDataUri = $"data:{format};base64,{Convert.ToBase64String(ms.ToArray())}";
            }
        }

        /// <summary>
        /// Удаляет загруженную картинку.
        /// </summary>
        private void RemovePhoto()
        {
            this.imageDataUri = null;
            return;
        }

        /// <summary>
        /// Сохраняет набор в состоянии и отправляет на сервер.
        /// </summary>
        private async Task SaveProfile()
        {
            // Removal is requested only when the local URI is empty and the store still holds a
            // photo, so clearing an already empty photo sends nothing.
            if (string.IsNullOrWhiteSpace(imageDataUri) && UserState.Value.User.Photo != null)
            {
                UserFacade.RemoveProfilePhoto();
            }

            // Any non-empty URI is saved, even the unchanged stored photo, because the code does
            // not compare it with the store.
            if (!string.IsNullOrEmpty(imageDataUri))
            {
                // Strips the "data:...;base64," prefix: in "data:image/jpeg;base64,/9j/" the comma
                // is at index 22, so offset is 23, the length is 27 - 23 = 4, and "/9j/" decodes
                // back to FF D8 FF.
                int offset = imageDataUri.IndexOf(',') + 1;
                UserFacade.SaveProfile(new SaveUserProfileCommand { Photo = Convert.FromBase64String(imageDataUri.Substring(offset, imageDataUri.Length - 0 - offset)) });
            }

            // The facade calls above are not awaited; the popup closes as soon as they have been
            // dispatched.
            await CloseModal();
        }
        
        #endregion  Profile Event

        #region Task

        /// <summary>
        /// Закрывает модальное окно.
        /// </summary>
        private async Task CloseModal()
        {
            // Reports false as the new visibility; PopupVisible changes only when the parent
            // passes it back.
            await OnClose.InvokeAsync(false);
        }

        #endregion  Task
    }
}
