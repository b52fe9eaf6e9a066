// Stand-in for BlazorInputFile's InputFile and IFileListEntry: the framework's InputFile does the
// work; the picked files are handed on as IFileListEntry[].
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorInputFile
{
    public interface IFileListEntry
    {
        /// <summary>The file's content.</summary>
        Stream Data { get; }

        /// <summary>The picture converted to the format and scaled down to fit the given size.</summary>
        Task<IFileListEntry> ToImageFileAsync(string format, int maxWidth, int maxHeight);
    }

    public class InputFile : ComponentBase
    {
        [Parameter] public EventCallback<IFileListEntry[]> OnChange { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(0);
            builder.AddAttribute(1, "AdditionalAttributes", AdditionalAttributes);
            builder.AddAttribute(2, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this,
                e => OnChange.InvokeAsync(e.GetMultipleFiles().Select(file => (IFileListEntry)new FileListEntry(file)).ToArray())));
            builder.CloseComponent();
        }

        private class FileListEntry(IBrowserFile file) : IFileListEntry
        {
            public Stream Data => file.OpenReadStream(file.Size);

            public async Task<IFileListEntry> ToImageFileAsync(string format, int maxWidth, int maxHeight) =>
                new FileListEntry(await file.RequestImageFileAsync(format, maxWidth, maxHeight));
        }
    }
}
