namespace LicenseAccountConsole.Properties
{
    /// <summary>
    /// ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("LicenseAccountConsole.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap _001_16
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_001_16"))); }
        }

        internal static global::System.Drawing.Bitmap _001_32
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_001_32"))); }
        }
    }
}
