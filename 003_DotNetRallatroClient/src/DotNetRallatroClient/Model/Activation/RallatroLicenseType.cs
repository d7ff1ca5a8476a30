/*
 * Lists license kinds, each with a Russian display description; the values are implicit and
 * byte-backed, so None is 0 and GooglePlay is 7, and inserting a member shifts every later value.
 */
using System.ComponentModel;


namespace Rallatro.Activation
{
    public enum RallatroLicenseType : byte
    {
        [Description("Отсутствует")]
        None,

        [Description("Персональная")]
        Personal,

        [Description("Коммерческая")]
        Commercial,

        [Description("Облачная")]
        Cloud,

        [Description("Корпоративная")]
        Corporate,

        [Description("Пробная")]
        Trial,

        [Description("App Store")]
        AppStore,

        [Description("Google Play")]
        GooglePlay
    }
}
