// Stand-in for DevExpress.Utils (ImageCollection, AppearanceObject and its text options, Trimming,
// VertAlignment): only the members the callers use, over WinForms.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum Trimming { Default, None }

    public enum VertAlignment { Default, Center }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public Trimming Trimming { get; set; }
        public VertAlignment VAlignment { get; set; }
    }

    // Text settings of a control part; stored only, the WinForms controls draw with their defaults.
    public class AppearanceObject
    {
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class ImageCollection
    {
        internal ImageList List { get; } = new ImageList { ColorDepth = ColorDepth.Depth32Bit };

        public ImageList.ImageCollection Images => List.Images;

        public void AddImage(Image image)
        {
            List.Images.Add(image);
        }
    }
}
