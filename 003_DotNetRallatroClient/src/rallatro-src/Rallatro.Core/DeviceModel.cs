/*
 * Defines the device models as a closed list of named integer codes, each paired through a
 * DescriptionAttribute with a display label, mostly in Cyrillic. The number identifies the model.
 * The member name is what ToString and name-based parsing see. The label is reachable only by
 * reading the attribute from the member's field through reflection. Values are written explicitly,
 * start at 0 and rise with gaps up to 775, so no number depends on a member's position. Every
 * value appears once, though one pair of members shares its label and two pairs of names differ
 * only in letter case.
 */
using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// Модели устройств.
    /// </summary>
    public enum DeviceModel
    {
        /// <summary>
        /// Zero is the default value of any DeviceModel field, array element or
        /// default(DeviceModel), so a model that was never assigned reads as Unknown rather than as
        /// a real device. Keeping this member at 0 keeps an unset value distinct from every actual
        /// model, since all other members start at 1.
        /// </summary>
        [Description("(неизвестно)")]
        Unknown = 0,
        /// <summary>
        /// Each member carries an explicit value, so inserting, removing or reordering members
        /// never shifts the number of any other member. Only editing a literal changes what a given
        /// integer maps to. The underlying type is int, and the largest value in the list, 775, is
        /// far inside its range.
        /// </summary>
        [Description("ВЗЛЕТ ТСРВ-010")]
        TSR_010 = 1,
        /// <summary>
        /// The attribute argument is a constant string stored as metadata on the member's field. It
        /// has no effect on the numeric value, on ToString or on Enum.Parse. Code that wants this
        /// text must look up the field that matches the value and read its DescriptionAttribute
        /// through reflection.
        /// </summary>
        [Description("КМ-5-4")]
        KM_5_4 = 2,
        /// <summary>
        /// The enum has no Flags attribute, and its values are plain codes rather than bit
        /// positions, so combining members gives nothing meaningful. For example, (DeviceModel)1 |
        /// (DeviceModel)2 gives 3, which is exactly the value of the unrelated member declared
        /// below.
        /// </summary>
        [Description("SA-94/2")]
        SA_94_2 = 3,
        /// <summary>
        /// ToString returns the identifier, not the label: (DeviceModel)4 prints as SPT_943, and
        /// the attribute text is seen only through reflection. Enum.Parse accepts either that
        /// identifier or the digit string "4" and returns the same value in both cases.
        /// </summary>
        [Description("СПТ943")]
        SPT_943 = 4,
        [Description("СПТ961")]
        SPT_961 = 5,
        [Description("СПТ941")]
        SPT_941 = 6,
        [Description("СПТ942")]
        SPT_942 = 7,
        [Description("ВЗЛЕТ ТСРВ-026М")]
        TSRV_026M = 8,
        [Description("КМ-5-1")]
        KM_5_1 = 9,
        [Description("СЭБ-2А.07")]
        Seb2a07 = 10,
        [Description("КМ-5-6")]
        KM_5_6 = 11,
        [Description("СПТ-941.10(11)")]
        SPT_941_10_11 = 12,
        [Description("ВКТ-5")]
        VKT_5 = 13,
        [Description("ПУЛЬСАР (10-ти канальный) (Пульсар10).")]
        Pulsar10 = 14,
        [Description("ПУЛЬСАР (16-ти канальный) (Пульсар16)")]
        Pulsar16 = 15,
        /// <summary>
        /// After 15 the numbering jumps to 20, leaving 16 to 19 without members. Casting such a
        /// number, as in (DeviceModel)16, still yields a DeviceModel value. For it, Enum.IsDefined
        /// returns false, ToString prints "16" and Enum.Parse("16") succeeds. No field exists from
        /// which a label could be read, so any label lookup needs a fallback for unnamed values.
        /// </summary>
        [Description("ПСЧ-3ТА.07")]
        Psc3Ta07 = 20,
        /// <summary>
        /// Value 21 is also skipped, while 22 and 23 follow one another. Gaps like this run through
        /// the whole list, so a member's value cannot be computed from its position. A loop from 0
        /// to the maximum value would visit many integers that have no member.
        /// </summary>
        [Description("ЕК-260")]
        EK_260 = 22,
        [Description("ЕК-270")]
        EK_270 = 23,
        [Description("АЛЬФАТЕХ Счетчик (Minol)")]
        Minol = 24,
        [Description("ВЗЛЕТ ТСРВ-023")]
        TSRV_023 = 25,
        [Description("ВЗЛЕТ ТСРВ-022")]
        TSRV_022 = 26,
        [Description("РМ-5")]
        RM_5 = 27,
        [Description("СПТ-961.1(2)")]
        SPT_961_1_2 = 28,
        [Description("ВКТ-7")]
        VKT_7 = 29,
        [Description("КМ-5-6И")]
        KM_5_6I = 30,
        /// <summary>
        /// This identifier and the one with value 357 differ only in the case of one letter. C#
        /// treats them as separate names, but Enum.Parse with ignoreCase set to true cannot tell
        /// them apart, so name-based parsing that must reach either member has to stay
        /// case-sensitive.
        /// </summary>
        [Description("7КТ")]
        SevenKT = 31,
        [Description("ТЭКОН-17")]
        Tekon17 = 32,
        [Description("SKU-01")]
        SKU_01 = 33,
        [Description("КАРАТ-2001")]
        Karat_2001 = 35,
        [Description("SKU-02")]
        SKU_02 = 36,
        [Description("КМ-5-2")]
        KM_5_2 = 37,
        [Description("КМ-5-3")]
        KM_5_3 = 38,
        [Description("КМ-5-5")]
        KM_5_5 = 39,
        [Description("СПТ961М")]
        SPT_961M = 40,
        [Description("ВЗЛЕТ ТСРВ-030")]
        TSRV_030 = 41,
        /// <summary>
        /// Values 42 and 43 have no member, and the list resumes at 44. A switch over DeviceModel
        /// that names members still receives unnamed values like these if an integer is cast in, so
        /// such a switch needs a default branch to handle them.
        /// </summary>
        [Description("ТРМ138")]
        TRM_138 = 44,
        [Description("МКТС")]
        MKTS = 45,
        /// <summary>
        /// This name and the one with value 149 also differ only in letter case, while their labels
        /// are written in different scripts. They remain two distinct values, and case-insensitive
        /// parsing by name cannot separate them.
        /// </summary>
        [Description("ЭЛЬФ")]
        ELF = 46,
        [Description("ТМК-Н3")]
        TMK_N3 = 47,
        [Description("КАРАТ-М")]
        KaratM = 48,
        [Description("ТМК-Н13")]
        TMK_N13 = 49,
        [Description("КАРАТ-011")]
        Karat011 = 50,
        [Description("ТМК-Н12")]
        TMK_N12 = 51,
        [Description("КМ-5М")]
        KM_5M = 52,
        /// <summary>
        /// Values 53 through 56 form a consecutive run whose labels share a prefix and differ only
        /// in the trailing model number. Nothing in the type requires related labels to be numbered
        /// together: members whose labels share the same prefix also sit at 8, 25 and 26, far from
        /// this run.
        /// </summary>
        [Description("ВЗЛЕТ ТСРВ-031")]
        TSRV_031 = 53,
        [Description("ВЗЛЕТ ТСРВ-032")]
        TSRV_032 = 54,
        [Description("ВЗЛЕТ ТСРВ-033")]
        TSRV_033 = 55,
        [Description("ВЗЛЕТ ТСРВ-034")]
        TSRV_034 = 56,
        [Description("SUMMATOR 3")]
        SUMMATOR_3 = 57,
        [Description("КАРАТ")]
        Karat = 58,
        [Description("ТМК-Н2")]
        TMK_N2 = 59,
        [Description("ВЗЛЕТ ТСРВ-024М")]
        TSRV_024M = 60,
        [Description("ECL Comfort 300")]
        EclComfort300 = 61,
        [Description("ТМК-Н1")]
        TMK_N1 = 62,
        [Description("Меркурий 230 ART")]
        Mercury230_ART = 63,
        [Description("БК")]
        BK = 64,
        [Description("ВЗЛЕТ ТСРВ-024")]
        TSRV_024 = 65,
        [Description("ВЗЛЕТ ТСРВ-010М")]
        TSRV_010M = 66,
        [Description("ТЭМ-106")]
        TEM_106 = 67,
        [Description("ПСЧ-4ТМ.05")]
        Psc4Tm05 = 68,
        [Description("ТЭМ-104")]
        TEM_104 = 69,
        [Description("СЭТ-4ТМ.03М")]
        Set4Tm03M = 70,
        [Description("СПГ761.1(2)")]
        Spg761_12 = 71,
        [Description("MULTICAL-601")]
        MULTICAL_601 = 72,
        [Description("MULTICAL 66CDE")]
        MULTICAL_66CDE = 73,
        [Description("КАРАТ-307")]
        KARAT_307 = 74,
        [Description("ТМК-Н120")]
        TmkN120 = 75,
        [Description("SKM-01")]
        SKM_01 = 76,
        [Description("Миконт-186")]
        MICONT_186 = 77,
        [Description("СКМ-02")]
        SKM_02 = 78,
        [Description("ТЭКОН-19")]
        TECON_19 = 79,
        [Description("ИМ2300 (сер. K-Z)")]
        IM2300 = 80,
        [Description("СЕ 303")]
        SE303 = 81,
        [Description("ТМК-Н130")]
        TmkN130 = 82,
        [Description("СТУ-1")]
        STU_1 = 83,
        [Description("СОЭ-5")]
        SOE_5 = 84,
        [Description("ВЗЛЕТ ТСРВ-022М")]
        TSRV_022M = 85,
        [Description("P18")]
        P18 = 86,
        [Description("КАРАТ-Компакт")]
        KARAT_Compact = 87,
        [Description("Магика (сер. А, Б, Д, Е)")]
        Magika = 88,
        [Description("БИ-02")]
        BI_02 = 89,
        [Description("ТМК-Н20")]
        TmkN20 = 90,
        /// <summary>
        /// The labels for 80 and 91 differ only in the series range inside the parentheses, and the
        /// identifiers distinguish them by a single trailing letter. The label is the only place in
        /// this type that says which series each value covers.
        /// </summary>
        [Description("ИМ2300 (сер. A-F)")]
        IM2300a = 91,
        [Description("ТМК-Н30")]
        TmkN30 = 92,
        [Description("Взлёт ТСРВ-020")]
        TSRV_020 = 93,
        [Description("СОЭ-55 RS")]
        RsSoe55 = 94,
        [Description("ПУЛЬСАР (10-ти канальный) (Пульсар10-М)")]
        Pulsar10M = 95,
        [Description("Minocal Combi")]
        MinocalCombi = 96,
        [Description("ТС-07")]
        TS_07 = 97,
        [Description("ВТД-В")]
        VtdV = 98,
        [Description("ВТД-У")]
        VTD_U = 99,
        [Description("СПГ762.1(2)")]
        Spg762_12 = 100,
        [Description("ВТЭ-1К1(2)")]
        VTE_1K_1_2 = 101,
        [Description("ТЕПЛОКОН-01")]
        TEPLOCON_01 = 102,
        [Description("ТВ7")]
        TV_7 = 103,
        [Description("US800")]
        US800 = 104,
        [Description("Меркурий 203")]
        Mercury203 = 105,
        [Description("Взлёт УРСВ-010М")]
        URSV_010M = 106,
        [Description("Магика (сер. T)")]
        MagikaT = 107,
        [Description("СЕ 301")]
        SE_301 = 108,
        [Description("РадиоПУЛЬСАР (16-ти канальный) (Пульсар16РМ-М)")]
        RadioPulsar16 = 109,
        [Description("SA-94/2M")]
        SA_942M = 110,
        [Description("СЕ102")]
        Se102 = 111,
        [Description("ПРЭМ")]
        Prem = 112,
        [Description("Днепр-7 старая модель")]
        Dnepr7Old = 113,
        [Description("ПУЛЬСАР (2-х канальный) (Пульсар2М)")]
        Pulsar2M = 114,
        [Description("РадиоПУЛЬСАР (24-х канальный) (Пульсар24РМ-М)")]
        RadioPulsar24 = 115,
        [Description("ПитерФлоу РС")]
        PiterFlowRs = 116,
        [Description("ВКТ-4М")]
        VKT_4M = 117,
        [Description("ВЗЛЕТ ТСРВ-026")]
        TSRV_026 = 118,
        [Description("СЕ 102М")]
        SE102M = 119,
        [Description("МСД-200")]
        MSD200 = 120,
        [Description("Тепло-3В")]
        Teplo3V = 121,
        [Description("ВЗЛЕТ ИВК-101")]
        Ivk101 = 122,
        [Description("Струмень ТВ-07")]
        StrumenTV07 = 123,
        [Description("Струмень ТВ-05")]
        StrumenTV05 = 124,
        [Description("Т-21")]
        T21 = 125,
        [Description("ЦЭ6850М")]
        Ce6850M = 126,
        [Description("ЦЭ2727А")]
        Ce2727A = 127,
        [Description("ЭХО-Р")]
        EchoR = 128,
        [Description("СВТУ-10М Мx")]
        SVTU_10M_Mx = 129,
        [Description("КСТ-22")]
        Kst22 = 130,
        [Description("МК-Н1")]
        MK_N1 = 131,
        [Description("MULTICAL 602")]
        Multical602 = 132,
        [Description("НЕВА МТ 313")]
        NevaMt313 = 133,
        [Description("СПГ741")]
        Spg741 = 134,
        [Description("ВКТ-4")]
        Vkt4 = 135,
        [Description("МР-01")]
        Mr01 = 136,
        [Description("КАРАТ-Компакт 201")]
        KaratCompact201 = 137,
        [Description("ТМК-Н100")]
        TmkN100 = 138,
        [Description("Магика v4")]
        MagikaV4 = 139,
        [Description("СПГ761")]
        Spg761 = 140,
        [Description("БИ-03")]
        Bi03 = 141,
        [Description("ВИС.Т-ТС")]
        VisT_TS = 142,
        [Description("НЕВА МТ 123")]
        Neva123 = 143,
        [Description("ПУЛЬСАР теплосчетчик")]
        PulsarHeatMeter = 144,
        [Description("МВТ-2М")]
        Mvt2M = 145,
        [Description("МВТ-2М нк")]
        Mvt2Mnk = 146,
        [Description("MULTICAL III 66R")]
        MulticalIII66R = 147,
        [Description("Малахит-ТС8")]
        MalahitTS8 = 148,
        [Description("Elf")]
        Elf = 149,
        [Description("ПУЛЬСАР (16-ти канальный) (Пульсар16-М)")]
        Pulsar16M = 150,
        [Description("Меркурий 200")]
        Mercury200 = 151,
        [Description("Милур 104")]
        Milur104 = 152,
        [Description("СПГ742")]
        Spg742 = 153,
        /// <summary>
        /// The label contains a plus sign, which C# does not allow in an identifier, so the name
        /// spells it out as a word. Names and labels therefore cannot be converted into each other
        /// by simple character substitution.
        /// </summary>
        [Description("Взлёт ТСРВ-024М+")]
        Tsrv024Mplus = 154,
        [Description("Landis+Gyr T350")]
        T350 = 155,
        [Description("DIO-99M")]
        Dio99M = 156,
        [Description("СОЭ-55 MC")]
        McSoe55 = 157,
        [Description("T230")]
        T230 = 158,
        [Description("ВЗЛЕТ МР (УРСВ-5xx ц)")]
        Ursv5xxC = 159,
        [Description("Меркурий-233")]
        Mercury233 = 160,
        [Description("Взлёт ТСРВ-027")]
        Tsrv027 = 161,
        [Description("НЕВА МТ 314")]
        NevaMt314 = 162,
        [Description("ТеРосс")]
        TeRoss = 163,
        [Description("Sonometer 1100")]
        Sonometer1100 = 164,
        [Description("ПРАМЕР-710")]
        Pramer710 = 165,
        [Description("ВТД-Л")]
        VtdL = 166,
        [Description("ВТД-Г")]
        VtdG = 167,
        [Description("СПТ941.20")]
        Spt941_20 = 168,
        [Description("ТЭМ-104 ТЭСМАРТ")]
        TesmartTem104 = 169,
        [Description("ТЭМ-106 ТЭСМАРТ")]
        TesmartTem106 = 170,
        [Description("ТЭМ-104К")]
        Tem104K = 171,
        [Description("SA-94/1")]
        SA_94_1 = 172,
        [Description("ИРВИС-РС4")]
        IrvisRs4 = 173,
        [Description("БВР.М СВП")]
        BvrmSvp = 174,
        [Description("ЭНКОНТ")]
        Encont = 175,
        [Description("ПУЛЬСАР счётчик холодной воды (Пульсар водосчетчик RS485)")]
        PulsarColdWaterMeter = 176,
        [Description("ПУЛЬСАР счётчик горячей воды (Пульсар водосчетчик RS485)")]
        PulsarHotWaterMeter = 177,
        [Description("РСЛ-2xx")]
        Rsl2xx = 178,
        [Description("ВКТ-9")]
        Vkt9 = 179,
        [Description("ВИС.Т-ВС")]
        VisT_VS = 180,
        [Description("TC220")]
        TC220 = 181,
        [Description("Милур 305")]
        Milur305 = 182,
        [Description("ВОДОЛЕЙ-М")]
        VodoleyM = 183,
        [Description("СВТУ-10М Мx RP")]
        SVTU_10M_Mx_RP = 184,
        [Description("Меркурий 234 ART")]
        Mercury234_ART = 185,
        [Description("Элтеко ТС555")]
        EltekoTc555 = 186,
        [Description("ВТД")]
        Vtd = 187,
        [Description("ПРАМЕР-5251")]
        Pramer5251 = 188,
        [Description("Милур 105")]
        Milur105 = 189,
        [Description("ВЗЛЕТ РО-2М")]
        RO_2M = 190,
        [Description("ВТЭ-1К3")]
        Vte1K3 = 191,
        [Description("РУС-1М")]
        RUS_1M = 192,
        /// <summary>
        /// After 192 the list jumps to 199, and nothing else is defined until 243. Values 193 to
        /// 198 and 200 to 242 are all unnamed, the widest gap in the list.
        /// </summary>
        [Description("КУБ-1")]
        KUB_1 = 199,
        [Description("КАРАТ-306")]
        Karat306 = 243,
        [Description("КАРАТ-308")]
        Karat308 = 244,
        [Description("СЕ805")]
        Se805 = 245,
        [Description("TC215")]
        TC215 = 246,
        /// <summary>
        /// Another long gap, 247 to 277, comes before this member. From here on the values keep
        /// rising with each member up to 775.
        /// </summary>
        [Description("ПСЧ-3ТМ.05")]
        Psc3Tm05 = 278,
        [Description("ВТЭ-1П 141М")]
        Vte1P_141M = 279,
        [Description("ВЕКТОР-3")]
        VectorV3 = 280,
        [Description("ПСЧ-3ТМ.05Д")]
        Psc3Tm05D = 282,
        [Description("ПСЧ-4ТМ.05МК")]
        Psc4Tm05MK = 283,
        [Description("ПСЧ-4ТМ.05Д")]
        Psc4Tm05D = 284,
        [Description("СЭБ-1ТМ.01")]
        Seb1Tm01 = 285,
        [Description("СЭБ-1ТМ.02")]
        Seb1Tm02 = 286,
        [Description("СЭБ-1ТМ.02Д")]
        Seb1Tm02D = 287,
        [Description("СЭБ-1ТМ.02М")]
        Seb1Tm02M = 288,
        [Description("СЭО-1.16")]
        Seo116 = 289,
        [Description("СЭТ-1М.01")]
        Set1m01 = 290,
        [Description(" СЭТ-4ТМ.02")]
        Set4Tm02 = 291,
        [Description("СЭТ-4ТМ.02М")]
        Set4Tm02M = 292,
        [Description("СЭТ-4ТМ.03")]
        Set4Tm03 = 293,
        [Description("СЭБ-2А.07Д")]
        Seb2a07D = 294,
        [Description("ПСЧ-3АРТ.07")]
        Psc3Art07 = 295,
        [Description("ПСЧ-3АРТ.07Д")]
        Psc3Art07D = 296,
        [Description("ПСЧ-3АРТ.08")]
        Psc3Art08 = 297,
        [Description("СЭБ-2А.08")]
        Seb2a08 = 298,
        [Description("Qheat")]
        Qheat = 299,
        [Description("БЕРИЛЛ СТЭ 10")]
        BeryllSte10 = 300,
        [Description("БЕРИЛЛ СТЭ 21")]
        BeryllSte21 = 301,
        [Description("ВЗЛЕТ ТСРВ-042.")]
        Tsrv042 = 302,
        [Description("ПСЧ-4ТМ.05М")]
        Psc4Tm05M = 303,
        [Description("ПСЧ-3ТМ.05М")]
        Psc3Tm05M = 304,
        /// <summary>
        /// Enum.GetValues returns the members sorted by value. Because every member here is written
        /// in rising order, that result matches the listing. A member added out of order would
        /// still come back sorted by its value, not by where it was written.
        /// </summary>
        [Description("ВКГ-2")]
        Vkg2 = 310,
        [Description("ЭСКО МТР-06")]
        Mtr06 = 311,
        [Description("ВТЭ-1 П140М (тип 234)")]
        Vte1P140M234 = 312,
        [Description("ВТЭ-1 П141")]
        Vte1_P141 = 313,
        [Description("ТСШ-1М-02")]
        Tssh1M02 = 314,
        [Description("СЭТ1-4М")]
        Set1_4M = 315,
        [Description("МУР 1001.2 TSM")]
        Mur10012Tsm = 316,
        [Description("ТС-11")]
        Ts11 = 318,
        [Description("TELEOFIS RTU102")]
        RTU102 = 319,
        [Description("Милур 304")]
        Milur304 = 325,
        [Description("МАЯК 101АТ")]
        Mayak101AT = 326,
        [Description("ПСЧ-4ТМ.05МД")]
        Psc4Tm05Md = 327,
        [Description("МАРК-409")]
        Mark409 = 328,
        [Description("Малахит-ТС8с")]
        MalahitTS8s = 330,
        [Description("УМ-31")]
        Um31 = 332,
        [Description("ДЕКОНТ-А9")]
        DecontA9 = 333,
        [Description("БКТ.М")]
        BktM = 334,
        [Description("АДИ")]
        Adi = 335,
        [Description("Меркурий 225.21")]
        Mercury225_21 = 340,
        [Description("Меркурий 206")]
        Mercury206 = 341,
        [Description("КСИТАЛ GSM-12T")]
        Gsm12T = 343,
        [Description("ПУЛЬСАР (4-х канальный) (Пульсар4М)")]
        Pulsar4M = 344,
        [Description("ПУЛЬСАР (6-ти канальный) (Пульсар6)")]
        Pulsar6 = 345,
        [Description("АРТ-05")]
        Art05 = 346,
        [Description("СВТУ-10М (5МХ)")]
        Svtu10M5MX = 347,
        [Description("ТРМ132М-01")]
        Trm123M01 = 348,
        [Description("УРЖ2КМ")]
        Urg2Km = 349,
        [Description("DCM200M")]
        Dcm200M = 350,
        [Description("ВЗЛЕТ ИВК-ТЭР")]
        IvkTer = 351,
        /// <summary>
        /// The escaped quotes become literal double-quote characters in the stored label, so code
        /// that displays, compares or serializes the label sees them as part of the text. The same
        /// holds for the other labels written with escaped quotes.
        /// </summary>
        [Description("Теплосчётчик \"Пульсар\"")]
        PulsarHeatMeterNew = 352,
        /// <summary>
        /// The labels for 113 and 353 share the same base text, and the earlier one adds a trailing
        /// phrase. A lookup that only checks whether a label starts with the base text would match
        /// both.
        /// </summary>
        [Description("Днепр-7")]
        Dnepr7 = 353,
        [Description("\"Жетысу\" Эргомера-125.АВ")]
        ZhetysuErgomera125Av = 356,
        [Description("7КТ Абакан архив-2")]
        SevenKt = 357,
        [Description("Меркурий 230 AR")]
        Mercury230_AR = 359,
        [Description("Меркурий 230 AM")]
        Mercury230_AM = 360,
        [Description("СПТ944")]
        Spt944 = 361,
        [Description("Меркурий 225.11")]
        Mercury225_11 = 362,
        [Description("SonoSelect 10")]
        SonoSelect10 = 364,
        [Description("SonoSafe 10")]
        SonoSafe10 = 365,
        [Description("КМ-5-Б3")]
        KM_5_B3 = 366,
        [Description("РМ-5-Б3")]
        RM_5_B3 = 367,
        [Description("МастерФлоу")]
        MasterFlow = 368,
        [Description("ПУЛЬСАР М")]
        PulsarM = 371,
        [Description("ВЗЛЕТ ТСРВ-043")]
        Tsrv043 = 372,
        /// <summary>
        /// This label is identical to the one on the member with value 551. Any map from label text
        /// back to a member must choose between 373 and 551. A Dictionary keyed by label would
        /// throw on the second Add, or its indexer would let one entry overwrite the other.
        /// </summary>
        [Description("СТК")]
        Stk = 373,
        [Description("ПУЛЬСАР GPRS (2-х канальный) (Пульсар2 GPRS)")]
        Pulsar2Gprs = 374,
        [Description("НЕВА МТ 124")]
        NevaMt124 = 375,
        [Description("ССДУ-03")]
        Ssdu03 = 378,
        [Description("РСЦ")]
        Rsc = 379,
        [Description("Topenar Combi")]
        TopenarCombi = 380,
        [Description("ТВА-1")]
        Tva1 = 381,
        [Description("КАРАТ-Компакт 2-213")]
        KaratCompact2_213 = 385,
        [Description("Danfoss Sonometer 500")]
        Sonometer500 = 387,
        [Description("ПУЛЬС СТ-15Б")]
        PulsSt15B = 388,
        [Description("ВЗЛЕТ ТСРВ-025")]
        Tsrv025 = 389,
        [Description("ТЭСМА-106")]
        Tesma106 = 391,
        [Description("SA-94/3A")]
        Sa94_3A = 392,
        [Description("ВЗЛЕТ ИВК-102")]
        Ivk102 = 393,
        [Description("Ресурс")]
        LinergoResource = 394,
        [Description("US800-4")]
        Us800_4 = 395,
        [Description("СИПУ")]
        Sipu = 396,
        [Description("ВЗЛЕТ ИВК-102П")]
        Ivk102P = 397,
        [Description("Милур 107")]
        Milur107 = 398,
        [Description("АКРОН-02-1 (RS-232)")]
        Akron02_1Rs232 = 399,
        [Description("АКРОН-02-2")]
        Akron02_2 = 400,
        [Description("ПУЛЬСАР (модификация Т) (v4)")]
        PulsarHeatMeterV4 = 401,
        [Description("ПУЛЬСАР (модификации У, УД)")]
        PulsarHeatMeterUltrasonic = 402,
        [Description("ПУЛЬСАР счетчик воды одноструйный (v6)")]
        PulsarWaterMeterModuleV6 = 403,
        [Description("ВТЭ-1 П12")]
        Vte1P12 = 404,
        [Description("Милур 307")]
        Milur307 = 405,
        [Description("SKS-3")]
        Sks3 = 406,
        [Description("ТЭМ-116")]
        Tem116 = 407,
        [Description("ВЗЛЕТ РСЛ")]
        Rsl = 408,
        [Description("ТС-11 версия 2.0")]
        Ts11_2 = 409,
        [Description("SANEXT Mono")]
        SanextMono = 410,
        [Description("ПУЛЬС СТК")]
        PulseStk = 411,
        [Description("АДМ-100")]
        Adm100 = 412,
        [Description("ПУЛЬСАР GPRS (2-х канальный) (Пульсар_GPRS_V2)")]
        PulsarGprsV2 = 413,
        [Description("ВТД-УВ")]
        VtdUv = 414,
        [Description("СЭБ-2А.05")]
        Seb2A05 = 416,
        [Description("НЕВА МТ 323")]
        NevaMt323 = 417,
        [Description("НЕВА МТ 324 1.0 AR")]
        NevaMt324Ar = 421,
        /// <summary>
        /// Values 423 to 446 form one unbroken run of twenty-four members whose labels share a base
        /// text and differ only in the parenthesised variant. The plain variants 01 to 14 take 423
        /// to 436, so a plain variant's value is 422 plus its number; for example, 05 gives 427.
        /// The M variants 01M to 10M take 437 to 446, so 03M gives 436 + 3 = 439.
        /// </summary>
        [Description("ТЭКОН-19 (исполнение 01)")]
        Tekon19_01 = 423,
        [Description("ТЭКОН-19 (исполнение 02)")]
        Tekon19_02 = 424,
        [Description("ТЭКОН-19 (исполнение 03)")]
        Tekon19_03 = 425,
        [Description("ТЭКОН-19 (исполнение 04)")]
        Tekon19_04 = 426,
        [Description("ТЭКОН-19 (исполнение 05)")]
        Tekon19_05 = 427,
        [Description("ТЭКОН-19 (исполнение 06)")]
        Tekon19_06 = 428,
        [Description("ТЭКОН-19 (исполнение 07)")]
        Tekon19_07 = 429,
        [Description("ТЭКОН-19 (исполнение 08)")]
        Tekon19_08 = 430,
        [Description("ТЭКОН-19 (исполнение 09)")]
        Tekon19_09 = 431,
        [Description("ТЭКОН-19 (исполнение 10)")]
        Tekon19_10 = 432,
        [Description("ТЭКОН-19 (исполнение 11)")]
        Tekon19_11 = 433,
        [Description("ТЭКОН-19 (исполнение 12)")]
        Tekon19_12 = 434,
        [Description("ТЭКОН-19 (исполнение 13)")]
        Tekon19_13 = 435,
        [Description("ТЭКОН-19 (исполнение 14)")]
        Tekon19_14 = 436,
        [Description("ТЭКОН-19 (исполнение 01М)")]
        Tekon19_01M = 437,
        [Description("ТЭКОН-19 (исполнение 02М)")]
        Tekon19_02M = 438,
        [Description("ТЭКОН-19 (исполнение 03М)")]
        Tekon19_03M = 439,
        [Description("ТЭКОН-19 (исполнение 04М)")]
        Tekon19_04M = 440,
        [Description("ТЭКОН-19 (исполнение 05М)")]
        Tekon19_05M = 441,
        [Description("ТЭКОН-19 (исполнение 06М)")]
        Tekon19_06M = 442,
        [Description("ТЭКОН-19 (исполнение 07М)")]
        Tekon19_07M = 443,
        [Description("ТЭКОН-19 (исполнение 08М)")]
        Tekon19_08M = 444,
        [Description("ТЭКОН-19 (исполнение 09М)")]
        Tekon19_09M = 445,
        [Description("ТЭКОН-19 (исполнение 10М)")]
        Tekon19_10M = 446,
        [Description("МАЯК 101АТД")]
        Mayak101Atd = 448,
        [Description("СЕ805М")]
        Se805M = 450,
        [Description("СЭБ-1ТМ.03")]
        Seb1Tm03 = 451,
        [Description("Меркурий 236 ART")]
        Mercury236_ART = 452,
        [Description("НЕВА МТ 113 AS OP")]
        NevaMt113 = 453,
        [Description("ПСЧ-4ТМ.05МН")]
        Psc4Tm05Mn = 454,
        [Description("ПУЛЬСАР (модификации У, УД) (v2)")]
        PulsarHeatMeterUltrasonicV2 = 456,
        [Description("SANEXT Mono RM")]
        SanextMonoRm = 458,
        [Description("ВЗЛЕТ ЭМ (ЭКСПЕРТ-9xxMx)")]
        Expert9xxMx = 459,
        [Description("ECL Comfort 210")]
        EclComfort210 = 460,
        [Description("Меркурий 234 ARTM")]
        Mercury234_ARTM = 461,
        [Description("ВКГ-3Т")]
        Vkg3T = 462,
        [Description("ПУЛЬСАР (модификация Т) (v9)")]
        PulsarHeatMeterV9 = 463,
        [Description("ИРВИС-РС4М")]
        IrvisRs4M = 464,
        [Description("ИРВИС-РС4-Ультра")]
        IrvisRs4Ultra = 465,
        [Description("ИРВИС-РС4М-Ультра")]
        IrvisRs4MUltra = 466,
        [Description("ТРМ200")]
        Trm200 = 467,
        [Description("ВЗЛЕТ ТСРВ СМАРТ")]
        TsrvSmart = 468,
        [Description("РиМ 099.02")]
        Rim09902 = 469,
        [Description("СПТ961.1(2)М")]
        Spt961_1_2M = 470,
        [Description("ВЗЛЁТ РО-2")]
        RO2 = 471,
        [Description("ПУЛЬСАР (модификация Т) (v3)")]
        PulsarHeatMeterV3 = 472,
        [Description("СПТ962")]
        Spt962 = 473,
        [Description("ВЗЛЁТ ТСРК-011")]
        Tsrk011 = 474,
        [Description("SKU-4")]
        Sku4 = 476,
        [Description("СПТ963")]
        Spt963 = 477,
        [Description("ОМЕГА-ТР")]
        OmegaTr = 478,
        [Description("ЭЛМЕТРО-ВиЭР-104К")]
        ElmetroVier104K = 479,
        [Description("ЭЛМЕТРО-ВиЭР-104К-Ex")]
        ElmetroVier104KEx = 480,
        [Description("ТВК-01")]
        Tvk01 = 481,
        [Description("ВТР 110И")]
        Vtr110Iv10 = 482,
        [Description("ТВК-02")]
        Tvk02 = 483,
        [Description("SKU-02-B")]
        Sku02B = 484,
        [Description("КМ-9")]
        Km9 = 485,
        [Description("DDS26D")]
        Dds26D = 486,
        [Description("СЕ102 R5.1")]
        Se102R51 = 487,
        [Description("ПУЛЬСАР (модификация Т) (v8)")]
        PulsarHeatMeterV8 = 488,
        [Description("ПУЛЬСАР счетчик воды одноструйный (v1.1)")]
        PulsarWaterMeterV1_1 = 489,
        [Description("СПЕ542")]
        Spe542 = 490,
        [Description("7КТ-444 Абакан архив-2")]
        SevenKt444 = 491,
        [Description("ТРМ232М")]
        Trm232M = 492,
        [Description("ПУЛЬСАР счетчик воды одноструйный (v1.9)")]
        PulsarWaterMeterV1_9 = 493,
        [Description("ПУЛЬСАР (6-ти канальный) (Пульсар6М)")]
        Pulsar6M = 494,
        [Description("ПУЛЬСАР (модификации У, УД) (v42)")]
        PulsarHeatMeterUltrasonicV42 = 495,
        [Description("МАЯК 301АРТ.131Т")]
        Mayak301Art131T = 496,
        [Description("МАЯК Т301АРТ.153Т")]
        MayakT301Art153T = 497,
        [Description("МАЯК 301АРТ.151Т")]
        Mayak301Art151T = 498,
        [Description("СЕ 208 СПОДЭС/DLMS")]
        Se208Spodes = 501,
        [Description("СЕ 308 СПОДЭС/DLMS")]
        Se308Spodes = 502,
        [Description("МАЯК 301АРТД.153Т")]
        Mayak301Artd153T = 506,
        [Description("ТЭРМ-02")]
        Term02 = 507,
        [Description("СЕ 208 IEC")]
        Se208Iec = 508,
        [Description("СЕ 308 IEC")]
        Se308Iec = 509,
        [Description("МИР С-04")]
        MirS04 = 510,
        [Description("TELEOFIS RTU602")]
        Rtu602 = 511,
        [Description("ПРАМЕР-ТС-100")]
        PramerTs100 = 512,
        [Description("ECL Comfort 310")]
        EclComfort310 = 513,
        /// <summary>
        /// Labels with this shared base text and a version suffix appear at 402, 456, 495, 515,
        /// 534, 560, 596, 605 and 708. Their version numbers do not rise with the value: v42 is 495
        /// while v31 is 515 and v37 is 534, so sorting members by value does not sort them by
        /// version.
        /// </summary>
        [Description("ПУЛЬСАР (модификации У, УД) (v31)")]
        PulsarHeatMeterUltrasonicV31 = 515,
        [Description("MULTICAL 603")]
        Multical603 = 516,
        [Description("СПТ940")]
        Spt940 = 517,
        [Description("АКРОН-01 (RS-485)")]
        Akron01Rs485 = 519,
        [Description("ТЭМ-104М")]
        Tem104M = 520,
        [Description("ТВ7М")]
        Tv7M = 521,
        [Description("Метран-910-104К")]
        Metran910_104K = 522,
        [Description("ПУЛЬСАР (модификация Т) (v15)")]
        PulsarHeatMeterV15 = 523,
        [Description("SANEXT Combi")]
        SanextCombi = 524,
        [Description("ВТЭ-1 П140М (тип 236)")]
        Vte1P140M236 = 525,
        [Description("ПСЧ-3ТА.03")]
        Psc3Ta03 = 528,
        [Description("ПУЛЬСАР счётчик воды электронный (v1)")]
        PulsarElectronicWaterMeterV1 = 530,
        [Description("ПУЛЬСАР (3-х канальный) (3К v1)")]
        PulsarPulseMeter3KV1 = 531,
        [Description("ПСЧ-4ТМ.05МКТ")]
        Psc4Tm05Mkt = 533,
        [Description("ПУЛЬСАР (модификации У, УД) (v37)")]
        PulsarHeatMeterUltrasonicV37 = 534,
        [Description("ПСЧ-4ТМ.05МНТ")]
        Psc4Tm05Mnt = 535,
        [Description("ПУЛЬСАР 1 (1Ф4Т v1)")]
        PulsarElectricMeter1F4TV1 = 536,
        [Description("ПУЛЬСАР 3 (3Ф4Т v1)")]
        PulsarElectricMeter3F4TV1 = 537,
        [Description("СЭБ-1ТМ.03Т")]
        Seb1Tm03T = 538,
        [Description("СЭТ-4ТМ.03МТ")]
        Set4Tm03Mt = 539,
        [Description("ТЕ3000")]
        Te3000 = 540,
        [Description("FLOWSIC500 CIS")]
        Flowsic500Cis = 542,
        [Description("ИРВИС-Ультра")]
        IrvisUltra = 545,
        [Description("POL424.XX/STD")]
        Pol424XxStd = 546,
        [Description("СУР-97")]
        Sur97 = 547,
        [Description("МИР С-03")]
        MirS03 = 548,
        [Description("DYMETIC-5102.1")]
        Dymetic5102_1 = 549,
        [Description("Гефест")]
        Gefest = 550,
        /// <summary>
        /// This member shares its label text with the one at 373, and only the value and the
        /// identifier tell them apart. Storing or exchanging this model by number or by name keeps
        /// the two distinct, while storing it by label does not.
        /// </summary>
        [Description("СТК")]
        StkChronosMeter = 551,
        [Description("ЭХО-Р-03-1")]
        EchoR03_1 = 552,
        [Description("ФЛОУГАЗ")]
        Flowgaz = 553,
        [Description("ВЗЛЕТ ЭМ (ПРОФИ-хххМх)")]
        ProfixxxMx = 554,
        [Description("ULTRAMAG")]
        Ultramag = 558,
        [Description("Turbo Flow UFG-F")]
        TurboFlowUfg_F = 559,
        [Description("ПУЛЬСАР (модификации У, УД) (v44)")]
        PulsarHeatMeterUltrasonicV44 = 560,
        [Description("УМ-31RTU")]
        Um31Rtu = 561,
        [Description("Протей")]
        Protei = 563,
        [Description("МИР С-05")]
        MirS05 = 593,
        [Description("FLOWSIC500")]
        Flowsic500 = 594,
        [Description("ТС-11 версия 2.4")]
        Ts11_2_4 = 595,
        [Description("ПУЛЬСАР (модификации У, УД) (v45)")]
        PulsarHeatMeterUltrasonicV45 = 596,
        [Description("КАРАТ-Компакт 2-223")]
        KaratCompact2_223 = 597,
        [Description("АЛЬФАТЕХ МС-Т")]
        RallatroMsT = 598,
        [Description("МИР С-07")]
        MirS07 = 599,
        [Description("ПУЛЬСАР ОД (модификации У, УД) (v46)")]
        PulsarHeatMeterCHUltrasonicV46 = 600,
        [Description("Имитатор теплосчётчика")]
        RallatroHeatImitator = 601,
        [Description("АЛЬФАТЕХ СИ-4 RS-232/485")]
        RallatroSi4Rs232_485 = 602,
        [Description("SANEXT Mono CU")]
        SanextMonoCu = 603,
        [Description("Пульсар IoT")]
        PulsarIot = 604,
        /// <summary>
        /// The labels for 600 and 605 differ only by one extra word after the first word, and both
        /// end in the same version suffix. Matching on that suffix, or on the text in the first
        /// parentheses, picks up both members.
        /// </summary>
        [Description("ПУЛЬСАР (модификации У, УД) (v46)")]
        PulsarHeatMeterUltrasonicV46 = 605,
        [Description("Пульсар IoT модуль счетчика воды v1")]
        PulsarIotWaterMeterModuleV1 = 606,
        [Description("QALCOMET E1")]
        QalcometE1 = 607,
        [Description("Пульсар IoT счетчик воды электронный v1")]
        PulsarIotElectronicWaterMeterV1 = 608,
        [Description("Пульсар IoT счетчик импульсов 2K v1")]
        PulsarIotPulseMeter2KV1 = 609,
        [Description("Пульсар IoT счетчик импульсов 3K v1")]
        PulsarIotPulseMeter3KV1 = 610,
        [Description("Пульсар IoT компактный теплосчетчик v1")]
        PulsarIotCompactHeatMeterV1 = 611,
        [Description("Пульсар IoT УРТ v2.2")]
        PulsarIotUrtV2_2 = 612,
        [Description("ТСВ-2")]
        Tsv2 = 613,
        [Description("ВЗЛЕТ ЭР (Лайт М)")]
        ErLiteM = 617,
        [Description("ВЗЛЕТ РБП")]
        Rbp = 618,
        [Description("Универсальное Modbus устройство")]
        UniversalModbus = 619,
        [Description("Аксиома-03")]
        Aksioma3 = 620,
        [Description("ПУЛЬСАР счётчик воды ультразвуковой")]
        PulsarWaterMeterUltrasonic = 621,
        [Description("ПУЛЬСАР универсальное устройство")]
        PulsarUniversalDevice = 622,
        [Description("ПУЛЬСАР счетчик воды одноструйный (v1.20)")]
        PulsarWaterMeterV1_20 = 623,
        [Description("ВЗЛЕТ СК")]
        Sk = 625,
        [Description("ПРАМЕР-710 (БУН)")]
        Pramer710Pcu = 626,
        [Description("АЛЬФАТЕХ СИ-4NB")]
        RallatroSi4Nb = 627,
        [Description("АЛЬФАТЕХ АРТ")]
        RallatroArt = 628,
        [Description("АЛЬФАТЕХ АРД")]
        RallatroArd = 629,
        [Description("QALCOSONIC E3")]
        QalcosonicE3 = 630,
        [Description("МИРТЕК-32-РУ")]
        Mirtek32Ru = 631,
        [Description("ВТР 210И")]
        Vtr210I = 632,
        [Description("ВЭП-125М")]
        Vep125M = 633,
        [Description("ВЭП-121М")]
        Vep121M = 634,
        [Description("ВЭП-128М")]
        Vep128M = 635,
        [Description("ВЗЛЕТ МР (УРСВ-311)")]
        Ursv311 = 636,
        [Description("Streamlux SLS-700F")]
        StreamluxSls700F = 637,
        [Description("M2M-1")]
        M2M1 = 638,
        [Description("M2M-1S")]
        M2M1S = 639,
        [Description("M2M-3")]
        M2M3 = 640,
        [Description("M2M-3S")]
        M2M3S = 641,
        [Description("M2M-3T")]
        M2M3T = 642,
        [Description("ЦЭ2727")]
        Ce2727 = 645,
        [Description("ПИТЕРФЛОУ")]
        PiterFlow = 646,
        [Description("Streamlux SLS-720F")]
        StreamluxSls720F = 647,
        [Description("ТМК-Н90")]
        TmkN90 = 648,
        [Description("ТМК-Н60")]
        TmkN60 = 649,
        /// <summary>
        /// Identifier style varies across the list, mixing upper case with underscores, mixed case,
        /// and digits joined or separated. For example, the labels that share one base text are
        /// named SA_94_2 at 3, SA_942M at 110, Sa94_3A at 392 and Sa94_3 here at 651. Names
        /// therefore cannot be produced mechanically from labels.
        /// </summary>
        [Description("SA-94/3")]
        Sa94_3 = 651,
        [Description("ТБК-100")]
        Tbk100 = 652,
        [Description("НЕВА МТ 115 2AR2S")]
        NevaMt115 = 653,
        [Description("ПУЛЬСАР GPRS (3-х канальный) (Пульсар_GPRS_V3)")]
        PulsarGprsV3 = 654,
        [Description("ПУЛЬСАР счётчик воды электронный (v2)")]
        PulsarElectronicWaterMeterV2 = 655,
        [Description("Пульсар IoT счетчик воды электронный v2")]
        PulsarIotElectronicWaterMeterV2 = 656,
        [Description("i-prom.1")]
        IProm1 = 658,
        [Description("ВИС.Т3")]
        VisT3 = 659,
        [Description("МИРТЕК-232-РУ")]
        Mirtek232Ru = 660,
        /// <summary>
        /// Values 661, 662 and 663 repeat the channel-count wording of older labels such as those
        /// at 14 and 15 but carry a new bracketed suffix. Each is its own model with its own value.
        /// The enum would allow two names to share one value, yet no value in this list has more
        /// than one name.
        /// </summary>
        [Description("ПУЛЬСАР (10-ти канальный) (10К v1)")]
        Pulsar10KV1 = 661,
        [Description("ПУЛЬСАР (16-ти канальный) (16К v1)")]
        Pulsar16KV1 = 662,
        [Description("ПУЛЬСАР (3-х канальный) (3К v2)")]
        Pulsar3KV2 = 663,
        [Description("СЕ307")]
        Se307 = 664,
        [Description("РиМ 384.01/2")]
        RiM384_01_2 = 665,
        [Description("РиМ 384.02/2")]
        RiM384_02_2 = 666,
        [Description("РиМ 384")]
        RiM384 = 667,
        [Description("РиМ 389.01")]
        RiM389_01 = 668,
        [Description("ТРМ1032")]
        Trm1032 = 669,
        [Description("АКРОН-02-3")]
        Akron02_3 = 671,
        [Description("СКМ-2 v2")]
        Skm2V2 = 672,
        [Description("СТК МАРС NEO")]
        StkMarsNeo = 673,
        [Description("TTR-01A")]
        Ttr01A = 674,
        [Description("TTR-01D")]
        Ttr01D = 675,
        [Description("СЕ207 R7")]
        Se207R7 = 676,
        [Description("СЕ307 R34")]
        Se307R34 = 677,
        [Description("TTR-02A")]
        Ttr02A = 678,
        [Description("Меркурий 234 ART (СПОДЭС)")]
        Mercury234ArtSpodes = 679,
        [Description("Меркурий 234 ARTM (СПОДЭС)")]
        Mercury234ArtmSpodes = 680,
        [Description("ТСМ-ИВП")]
        TsmIvp = 681,
        [Description("SKAT 115")]
        Skat115 = 682,
        [Description("VHM-T")]
        VhmT = 683,
        [Description("АЛЬФАТЕХ АРС")]
        RallatroArs = 684,
        [Description("Меркурий 204 ARTM")]
        Mercury204Artm = 689,
        [Description("ЭСКО-Терра М")]
        EscoTerraM = 690,
        [Description("Принц")]
        Prince = 692,
        [Description("VT.WRM")]
        VtWrm = 693,
        [Description("СТЭУ 41 \"БЕРИЛЛ\"")]
        Steu41Berill = 694,
        [Description("ПУЛЬСАР (6-ти канальный) (6К v1)")]
        Pulsar6KV1 = 695,
        [Description("МВ110")]
        Mv110 = 696,
        [Description("ПУЛЬСАР 1Т")]
        PulsarElectricMeter1T = 697,
        [Description("Декаст ВСКМ iWAN")]
        DecastVskmiWan = 698,
        [Description("Имитатор электросчётчика")]
        RallatroElectricityImitator = 699,
        [Description("VT.WRM электросчётчик")]
        VtWrmElectricity = 703,
        [Description("VT.WRM счётчик")]
        VtWrmMeter = 704,
        [Description("ГЕОСТРИМ 71С")]
        Geostream71S = 705,
        [Description("ГЕОСТРИМ 71П")]
        Geostream71P = 706,
        [Description("СЕ 304")]
        Se304 = 707,
        [Description("ПУЛЬСАР (модификации У, УД) (стандартный)")]
        PulsarHeatMeterStandard = 708,
        [Description("MULTICAL III 66B")]
        MulticalIII66B = 709,
        [Description("US213A")]
        Us213A = 710,
        [Description("СПГ740")]
        Spg740 = 711,
        [Description("ЛЕ-2")]
        Le2 = 713,
        [Description("TTR-01A приложение 21")]
        Ttr01A21 = 714,
        [Description("СВЭУ")]
        Sveu = 715,
        [Description("ТСУ")]
        Tsu = 716,
        [Description("UGS 500")]
        Ugs500 = 717,
        [Description("ТРМ32-Щ7")]
        Trm32Sch7 = 718,
        [Description("TTR-12A приложение 21")]
        Ttr12A21 = 719,
        [Description("Счетчик воды электронный ПУЛЬС")]
        PulseElectricWaterMeter = 721,
        [Description("ПУЛЬС СТА")]
        PulseSta = 722,
        [Description("TELEOFIS RTU820")]
        Rtu820 = 723,
        [Description("TELEOFIS RTU810")]
        Rtu810 = 724,
        [Description("ТБН-300")]
        Tbn300 = 725,
        [Description("РУТ-01")]
        Rut01 = 727,
        [Description("САРБАЗ-ТС")]
        SarbazTs = 728,
        /// <summary>
        /// Values 729 to 732 are four consecutive members whose labels share a base and differ only
        /// in the final code. Grouping them in code means listing all four, since nothing in the
        /// type links them.
        /// </summary>
        [Description("ВТЭ-2 П140М")]
        Vte2P140M = 729,
        [Description("ВТЭ-2 П141М")]
        Vte2P141M = 730,
        [Description("ВТЭ-2 П150М")]
        Vte2P150M = 731,
        [Description("ВТЭ-2 П151М")]
        Vte2P151M = 732,
        [Description("ТБР-200")]
        Tbr200 = 733,
        [Description("ВЗЛЕТ ЭР")]
        VzletEr = 734,
        [Description("ЭКО НОМ СТУ")]
        EcoNomStu = 735,
        /// <summary>
        /// This label and the one at 23 differ only in their first letter and a hyphen. A label
        /// match that ignores punctuation or treats similar letters as equal could confuse the two
        /// members, which have unrelated values.
        /// </summary>
        [Description("ЭК270")]
        Ehk270 = 736,
        [Description("ВЕКТОР-101")]
        Vector101 = 737,
        [Description("КМ-5-7")]
        Km5_7 = 744,
        [Description("КАРАТ-140")]
        Karat140 = 745,
        [Description("ПУЛЬСАР водосчетчик стандартный")]
        PulsarWaterMeterStandard = 746,
        [Description("Авектра ТСУ")]
        AvectraTsu = 747,
        /// <summary>
        /// Values 748 to 751 are four consecutive members whose labels differ only in the two
        /// middle numeric groups. The labels use dots and hyphens, which C# identifiers cannot
        /// contain, so the names replace them with underscores.
        /// </summary>
        [Description("ПР100-24.0804.03.1")]
        Pr100_24_0804_03_1 = 748,
        [Description("ПР100-24.1208.03.1")]
        Pr100_24_1208_03_1 = 749,
        [Description("ПР100-230.0804.01.1")]
        Pr100_230_0804_01_1 = 750,
        [Description("ПР100-230.1208.01.1")]
        Pr100_230_1208_01_1 = 751,
        [Description("РСЦ-2")]
        Rsc2 = 752,
        [Description("ТАУ-ТК12")]
        TauTk12 = 753,
        [Description("УВП-280А.01")]
        Uvp280A01 = 754,
        [Description("АКРОН-01м")]
        Akron01M = 755,
        [Description("ТЭМ-206")]
        Tem206 = 756,
        [Description("УМ-31 SMART электросчётчик")]
        Um31SmartElectricity = 759,
        [Description("ESM-ET")]
        EsmEt = 760,
        [Description("SKAT 315")]
        Skat315 = 761,
        [Description("УМ-31 SMART")]
        Um31Smart = 762,
        [Description("Борей 4-L")]
        Borey4L = 763,
        [Description("НАРТИС-И300")]
        NartisI300 = 765,
        [Description("НАРТИС-И100")]
        NartisI100 = 766,
        [Description("ПСЧ-4ТМ.06Т")]
        Psc4Tm06T = 768,
        /// <summary>
        /// Values 769 to 772 are a base member followed by three members whose labels append a kind
        /// of meter to the same base text. All four are separate values, so code that treats them
        /// as a family must name each one explicitly rather than derive the others from the base.
        /// </summary>
        [Description("УМ-40 SMART")]
        Um40Smart = 769,
        [Description("УМ-40 SMART электросчётчик")]
        Um40SmartElectricity = 770,
        [Description("УМ-40 SMART теплосчётчик")]
        Um40SmartHeatMeter = 771,
        [Description("УМ-40 SMART водосчётчик")]
        Um40SmartWaterMeter = 772,
        /// <summary>
        /// This is the last member and the largest value. A new member goes after it, with a comma
        /// added after this member's value. Taking any unused number keeps every value distinct,
        /// and choosing one above 775 also keeps the listing in rising order.
        /// </summary>
        [Description("ТС-7")]
        Ts7 = 775
    }
}
