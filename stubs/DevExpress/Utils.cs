// Stand-in for the control suite: image collections, tooltips and the small enums that the designer sets.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum GroupElementLocation { Default, BeforeText, AfterText }
    public enum Locations { Default, Left, Top, Right, Bottom }

    public class ImageCollectionStreamer { }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection(IContainer container) { container.Add(this); Images = new ImageList(this); }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionStreamer ImageStream { get; set; }
        public ImageList Images { get; }
        public void BeginInit() { }
        public void EndInit() { }

        // The designer's images are missing: each named key gets a blank placeholder of the collection's size.
        public class ImageList : List<Image>
        {
            readonly ImageCollection owner;
            public ImageList(ImageCollection owner) { this.owner = owner; }

            public void SetKeyName(int index, string key)
            {
                while (Count <= index) Add(new Bitmap(owner.ImageSize.Width, owner.ImageSize.Height));
                this[index].Tag = key;
            }
        }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
    }
}

namespace DevExpress.Utils.Svg
{
    public class SvgImage { }
}
