namespace LANTEREL.UIComponent.Properties
{
    /// <summary>
    /// Resources.resx 의 강력한 형식의 리소스 클래스 (아이콘 LANTEREL32I, 비트맵 IMG_SELECTEDROW, IMG_FIND).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("LANTEREL.UIComponent.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Icon LANTEREL32I
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("LANTEREL32I", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap IMG_SELECTEDROW
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("IMG_SELECTEDROW", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap IMG_FIND
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("IMG_FIND", resourceCulture); }
        }
    }
}
