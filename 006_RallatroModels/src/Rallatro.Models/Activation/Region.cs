/*
 * Lists regions, each with a Description carrying its Russian display name and an explicit integer
 * value from 1 to 84, consecutive and without gaps. No member has the value 0, so default(Region)
 * or an uninitialised field holds 0, which matches no name here, and code that turns values into
 * names has to handle that case. Because every value is written out, reordering members keeps
 * their numbers, while renumbering one changes what an existing integer maps to.
 */
using System.ComponentModel;

namespace Rallatro.Activation
{
    /// <summary>
    ///     Регионы РФ.
    /// </summary>
    public enum Region
    {
        /// <summary>
        /// Kaliningrad oblast takes 1 and comes before the republics, so the numbers do not follow
        /// the alphabetical order of the display names.
        /// </summary>
        [Description("Калининградская область")]
        KaliningradskajaOblast = 1,
        /// <summary>
        /// Values 2 to 16 cover the republics, from Adygea to Chuvashia, in the order listed here.
        /// </summary>
        [Description("Республика Адыгея")]
        RespublikaAdygeja = 2,
        [Description("Республика Дагестан")]
        RespublikaDagestan = 3,
        [Description("Республика Ингушетия")]
        RespublikaIngushetija = 4,
        [Description("Кабардино-Балкарская республика")]
        KabardinoBalkarskajaRespublika = 5,
        [Description("Республика Калмыкия")]
        RespublikaKalmykija = 6,
        [Description("Карачаево-Черкесская республика")]
        KarachaevoCherkesskajaRespublika = 7,
        [Description("Республика Карелия")]
        RespublikaKarelija = 8,
        [Description("Республика Коми")]
        RespublikaKomi = 9,
        [Description("Республика Марий Эл")]
        RespublikaMarijJel = 10,
        [Description("Республика Мордовия")]
        RespublikaMordovija = 11,
        /// <summary>
        /// The Description of value 12 contains an em dash rather than a hyphen, which matters to
        /// any code that compares or searches these display strings.
        /// </summary>
        [Description("Республика Северная Осетия — Алания")]
        RespublikaSevernajaOsetijaAlanija = 12,
        [Description("Республика Татарстан")]
        RespublikaTatarstan = 13,
        [Description("Удмуртская республика")]
        UdmurtskajaRespublika = 14,
        [Description("Чеченская республика")]
        ChechenskajaRespublika = 15,
        [Description("Чувашская республика")]
        ChuvashskajaRespublika = 16,
        /// <summary>
        /// The two krais at 17 and 18 sit between the republics and the oblast block.
        /// </summary>
        [Description("Краснодарский край")]
        KrasnodarskijKraj = 17,
        [Description("Ставропольский край")]
        StavropolskijKraj = 18,
        /// <summary>
        /// Values 19 to 50 list oblasts from Arkhangelsk to Yaroslavl in the alphabetical order of
        /// their Russian names, so a new oblast inserted here by name would need renumbering of
        /// every later member.
        /// </summary>
        [Description("Архангельская область")]
        ArhangelskajaOblast = 19,
        [Description("Астраханская область")]
        AstrahanskajaOblast = 20,
        [Description("Белгородская область")]
        BelgorodskajaOblast = 21,
        [Description("Брянская область")]
        BrjanskajaOblast = 22,
        [Description("Владимирская область")]
        VladimirskajaOblast = 23,
        [Description("Волгоградская область")]
        VolgogradskajaOblast = 24,
        [Description("Вологодская область")]
        VologodskajaOblast = 25,
        [Description("Воронежская область")]
        VoronezhskajaOblast = 26,
        [Description("Ивановская область")]
        IvanovskajaOblast = 27,
        [Description("Калужская область")]
        KaluzhskajaOblast = 28,
        [Description("Кировская область")]
        KirovskajaOblast = 29,
        [Description("Костромская область")]
        KostromskajaOblast = 30,
        [Description("Курская область")]
        KurskajaOblast = 31,
        [Description("Ленинградская область")]
        LeningradskajaOblast = 32,
        [Description("Липецкая область")]
        LipeckajaOblast = 33,
        [Description("Московская область")]
        MoskovskajaOblast = 34,
        [Description("Мурманская область")]
        MurmanskajaOblast = 35,
        [Description("Нижегородская область")]
        NizhegorodskajaOblast = 36,
        [Description("Новгородская область")]
        NovgorodskajaOblast = 37,
        [Description("Орловская область")]
        OrlovskajaOblast = 38,
        [Description("Пензенская область")]
        PenzenskajaOblast = 39,
        [Description("Псковская область")]
        PskovskajaOblast = 40,
        [Description("Ростовская область")]
        RostovskajaOblast = 41,
        [Description("Рязанская область")]
        RjazanskajaOblast = 42,
        [Description("Самарская область")]
        SamarskajaOblast = 43,
        [Description("Саратовская область")]
        SaratovskajaOblast = 44,
        [Description("Смоленская область")]
        SmolenskajaOblast = 45,
        [Description("Тамбовская область")]
        TambovskajaOblast = 46,
        [Description("Тверская область")]
        TverskajaOblast = 47,
        [Description("Тульская область")]
        TulskajaOblast = 48,
        [Description("Ульяновская область")]
        UljanovskajaOblast = 49,
        [Description("Ярославская область")]
        JaroslavskajaOblast = 50,
        /// <summary>
        /// From 51 onward the members no longer follow name order; they run as one mixed sequence
        /// of okrugs, republics, krais and oblasts.
        /// </summary>
        [Description("Ненецкий автономный округ")]
        NeneckijAvtonomnyjOkrug = 51,
        /// <summary>
        /// Values 52 to 60 run from Bashkortostan to the Yamalo-Nenets okrug.
        /// </summary>
        [Description("Республика Башкортостан")]
        RespublikaBashkortostan = 52,
        [Description("Пермский край")]
        PermskijKraj = 53,
        [Description("Курганская область")]
        KurganskajaOblast = 54,
        [Description("Оренбургская область")]
        OrenburgskajaOblast = 55,
        [Description("Свердловская область")]
        SverdlovskajaOblast = 56,
        [Description("Тюменская область")]
        TjumenskajaOblast = 57,
        [Description("Челябинская область")]
        CheljabinskajaOblast = 58,
        /// <summary>
        /// The Description of value 59 also contains an em dash.
        /// </summary>
        [Description("Ханты-Мансийский автономный округ — Югра")]
        HantyMansijskijAvtonomnyjOkrugJugra = 59,
        [Description("Ямало-Ненецкий автономный округ")]
        JamaloNeneckijAvtonomnyjOkrug = 60,
        /// <summary>
        /// Values 61 to 71 continue from the Altai Republic to Irkutsk oblast.
        /// </summary>
        [Description("Республика Алтай")]
        RespublikaAltaj = 61,
        [Description("Алтайский край")]
        AltajskijKraj = 62,
        [Description("Кемеровская область")]
        KemerovskajaOblast = 63,
        [Description("Новосибирская область")]
        NovosibirskajaOblast = 64,
        [Description("Омская область")]
        OmskajaOblast = 65,
        [Description("Томская область")]
        TomskajaOblast = 66,
        [Description("Республика Тыва")]
        RespublikaTyva = 67,
        [Description("Республика Хакасия")]
        RespublikaHakasija = 68,
        [Description("Красноярский край")]
        KrasnojarskijKraj = 69,
        [Description("Республика Бурятия")]
        RespublikaBurjatija = 70,
        [Description("Иркутская область")]
        IrkutskajaOblast = 71,
        /// <summary>
        /// Values 72 to 81 run from Sakha to Chukotka; value 78 is the only member whose
        /// description names an autonomous oblast.
        /// </summary>
        [Description("Республика Саха (Якутия)")]
        RespublikaSahaJakutija = 72,
        [Description("Забайкальский край")]
        ZabajkalskijKraj = 73,
        [Description("Амурская область")]
        AmurskajaOblast = 74,
        [Description("Приморский край")]
        PrimorskijKraj = 75,
        [Description("Хабаровский край")]
        HabarovskijKraj = 76,
        [Description("Сахалинская область")]
        SahalinskajaOblast = 77,
        [Description("Еврейская автономная область")]
        EvrejskajaAvtonomnajaOblast = 78,
        [Description("Камчатский край")]
        KamchatskijKraj = 79,
        [Description("Магаданская область")]
        MagadanskajaOblast = 80,
        [Description("Чукотский автономный округ")]
        ChukotskijAvtonomnyjOkrug = 81,
        /// <summary>
        /// Crimea takes 82, after Chukotka, outside the 2 to 16 run of the other republics.
        /// </summary>
        [Description("Республика Крым")]
        RespublikaKrym = 82,
        /// <summary>
        /// Values 83 and 84 close the list, so Enum.IsDefined accepts exactly the integers 1
        /// through 84.
        /// </summary>
        [Description("Республика Казахстан")]
        RespublikaKazahstan = 83,
        /// <summary>
        /// Adding a member after this one without an explicit value would give it 85.
        /// </summary>
        [Description("Украина")]
        Ukraina = 84
    }
}
