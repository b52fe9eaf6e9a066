// Stand-in for DevExpress.Utils appearances, image collections and popup menus: what the
// Designer files set on them. An appearance is a holder of colours and font; an image collection
// keeps its images in an ImageList (the DevExpress-serialised image stream is not read).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; } = Control.DefaultFont;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    /// <summary>The DevExpress-serialised images of a Designer resource; not read by the stand-in.</summary>
    public class ImageCollectionStreamer { }

    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageList _list = new ImageList();

        public ImageCollection() { }

        public ImageCollection(IContainer container) { container?.Add(this); }

        public Size ImageSize { get => _list.ImageSize; set => _list.ImageSize = value; }
        public ImageCollectionStreamer ImageStream { get; set; }
        public ImageCollectionImages Images => new ImageCollectionImages(_list.Images);

        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>The images of a collection; a key named for an image the unread stream would hold names none.</summary>
    public class ImageCollectionImages
    {
        private readonly ImageList.ImageCollection _images;

        internal ImageCollectionImages(ImageList.ImageCollection images) { _images = images; }

        public int Count => _images.Count;

        public void SetKeyName(int index, string name)
        {
            if (index < _images.Count) _images.SetKeyName(index, name);
        }
    }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>A context menu the grid is about to show.</summary>
    public class DXPopupMenu
    {
        public bool Visible { get; private set; } = true;

        public void HidePopup() => Visible = false;
    }
}
