/*
 * Keeps a shared list of banner records (name, tooltip, url), which the static constructor creates
 * empty, and builds click-through addresses. findBanner searches that list by name, and getUrl
 * combines an application code with a destination code into a query string.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public static class banner
    {
        public enum destType
        {
            Norvalix = 1, ObreRen = 2, WelteTia = 3, LorlaFen = 4, VelviRel = 5, Obtezo = 6
        }
        
         public class bannerInfo
            {
                public string name;
                public string tooltip;
                public string url;

                public bannerInfo(string name, string tooltip, string url)
                {
                    this.name = name;
                    this.tooltip = tooltip;
                    this.url = url;
                }
            }

        public static List<bannerInfo> banners = null;
        static banner()
        {
            banners = new List<bannerInfo>();
        }

        public static string getUrl(int appCode, destType destCode)
        {
            // The enum is converted to its numeric value. For example, appCode 12 with
            // destType.Obtezo gives source=12&dest=6.
            string url = "http://www.banner-service.example/services/onclick.php?source=" + appCode + "&dest=" + Convert.ToInt16(destCode);
            return url;
        }

        public static bannerInfo findBanner(String name)
        {
                // Linear scan with exact, case-sensitive comparison. With duplicate names the
                // first one added wins, and no match returns null.
                foreach (bannerInfo bi in banners)
                    if (bi.name.Equals(name))
                        return bi;
            return null;
        }
    }
}
