/*
 * Adds a language-dependent ShowName to a center dictionary entry; the language is fixed at
 * construction and defaults to Chinese.
 */
using CymeDor.Entity;

namespace CymeDor.Entity.Model
{
    /// <summary>
    /// 中心字典展现实体
    /// </summary>
    public class CenterDictShow : CenterDict
    {
        private ELanguage currentLanguage;
        public CenterDictShow(ELanguage eLanguage = ELanguage.Chinese)
        {
            this.currentLanguage = eLanguage;
        }

        /// <summary>
        /// 展现名称
        /// </summary>
        public string ShowName
        {
            get {
                string r = string.Empty;
                switch (this.currentLanguage)
                {
                    case ELanguage.Chinese:
                        r = this.ChineseName;
                        break;
                    case ELanguage.English:
                        r = this.EnglishName;
                        break;
                    // Any other ELanguage value, such as a cast 5, falls back to ChineseName.
                    default:
                        r = this.ChineseName;
                        break;
                }
                return r;
            }
        }
    }
}
