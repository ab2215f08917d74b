namespace D03.Properties
{
    /// <summary>
    /// 强类型资源类：窗体用到的图片（Resources.resx）
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("D03.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        private static global::System.Drawing.Bitmap GetBitmap(string name)
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name);
        }

        internal static global::System.Drawing.Bitmap Cancel { get { return GetBitmap("Cancel"); } }
        internal static global::System.Drawing.Bitmap OK { get { return GetBitmap("OK"); } }
        internal static global::System.Drawing.Bitmap Com { get { return GetBitmap("Com"); } }
        internal static global::System.Drawing.Bitmap arrow_left_b { get { return GetBitmap("arrow_left_b"); } }
        internal static global::System.Drawing.Bitmap axisback { get { return GetBitmap("axisback"); } }
        internal static global::System.Drawing.Bitmap sambuttongreen { get { return GetBitmap("sambuttongreen"); } }
        internal static global::System.Drawing.Bitmap sambuttonred { get { return GetBitmap("sambuttonred"); } }
        internal static global::System.Drawing.Bitmap sambuttonyellow { get { return GetBitmap("sambuttonyellow"); } }
    }
}
