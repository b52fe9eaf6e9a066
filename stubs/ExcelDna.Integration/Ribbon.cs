// Stand-in for ExcelDna's ribbon support: the ribbon base class whose XML Excel asks for and
// whose images come from the <Image> entries of the add-in's .dna file, and the ribbon and
// control interfaces Excel hands to the ribbon's callbacks.
using System.Drawing;

namespace ExcelDna.Integration.CustomUI
{
    public class ExcelRibbon
    {
        /// <summary>The ribbon XML; by default the &lt;CustomUI&gt; of the .dna file, if it has one.</summary>
        public virtual string GetCustomUI(string RibbonID) => DnaLibrary.Loaded.CustomUI;

        /// <summary>The image the .dna file names imageId (a ribbon's loadImage callback); null for an unknown name.</summary>
        public virtual object LoadImage(string imageId)
        {
            string path = DnaLibrary.Loaded.ImagePath(imageId);
            return path == null ? null : new Bitmap(path);
        }
    }

    public interface IRibbonUI
    {
        /// <summary>Makes Excel ask every callback of the ribbon again.</summary>
        void Invalidate();
    }

    public interface IRibbonControl
    {
        string Id { get; }
    }
}
