/*
 * Defines a fixed catalogue of 102 cards, each with an English and Chinese name, a colour and a
 * scenery, held in one array grouped by colour in Red, Blue, Green, Purple, Yellow order. The
 * count constants give each group's length, and the colour getters find each group's start by
 * summing the earlier counts, then copy that slice out with GetSubCards. The store is one shared
 * instance, and CardInfo indexes straight into its array. CheckCards logs each group's size and
 * first and last names so the table can be checked against the constants.
 */
namespace ZalveNix {

    /// <summary>
    /// The enum order matches the order of the colour blocks in cards, though no code here maps a
    /// colour to its block; the getters rely on the count constants alone.
    /// </summary>
    public enum CardColor { Red, Blue, Green, Purple, Yellow }

    /// <summary>
    /// Forest, Sea and SpringFestival index arrays (0 to 2), so None lies outside.
    /// </summary>
    public enum Scenery { Forest, Sea, SpringFestival, None }

    /// <summary>
    /// Immutable after construction: all four fields are readonly and are set only by the
    /// constructor.
    /// </summary>
    public class Card {
        public readonly string name; // English name
        public readonly string chineseName;
        public readonly CardColor color;
        public readonly Scenery scenery;
        public Card(string name, string chineseName, CardColor color, Scenery scenery) {
            this.name = name;
            this.chineseName = chineseName;
            this.color = color;
            this.scenery = scenery;
        }
    }

    public sealed class CardStore {
        /// <summary>
        /// These must equal the lengths of the colour blocks in cards, in that order, and sum to
        /// 102, the array length; a wrong count shifts every later group, so with kRedCardCount set
        /// to 15 the Blue slice would start at index 15 and skip crocodile, and the Yellow slice
        /// would run past index 101 and throw.
        /// </summary>
        public const int kRedCardCount = 14, kBlueCardCount = 18, kGreenCardCount = 19, kPurpleCardCount = 20, kYellowCardCount = 31;
        /// <summary>
        /// The array index is the card's identity: CardInfo.cardIndex reads this array directly, so
        /// inserting or reordering entries changes which card every existing index names. No entry
        /// uses SpringFestival; Forest and Sea are the only sceneries other than None.
        /// </summary>
        public readonly Card[] cards = {
            new Card("tiger", "老虎", CardColor.Red, Scenery.Forest),
            new Card("dog", "狗", CardColor.Red, Scenery.Forest),
            new Card("zalvenix", "魔法兔", CardColor.Red, Scenery.None),
            new Card("giraffe", "长颈鹿", CardColor.Red, Scenery.None),
            new Card("xiaobanlong", "小伴龙", CardColor.Red, Scenery.None),
            new Card("bike", "自行车", CardColor.Red, Scenery.None),
            new Card("truck", "卡车", CardColor.Red, Scenery.None),
            new Card("bus", "巴士", CardColor.Red, Scenery.None),
            new Card("police car", "警车", CardColor.Red, Scenery.None),
            new Card("wolf", "狼", CardColor.Red, Scenery.Forest),
            new Card("cat", "猫", CardColor.Red, Scenery.None),
            new Card("lion", "狮子", CardColor.Red, Scenery.Forest),
            new Card("deer", "鹿", CardColor.Red, Scenery.Forest),
            new Card("rabbit", "兔子", CardColor.Red, Scenery.None),

            new Card("crocodile", "鳄鱼", CardColor.Blue, Scenery.None),
            new Card("space shuttle", "航天飞机", CardColor.Blue, Scenery.None),
            new Card("duck", "鸭子", CardColor.Blue, Scenery.None),
            new Card("snow mountain", "雪山", CardColor.Blue, Scenery.None),
            new Card("penguin", "企鹅", CardColor.Blue, Scenery.None),
            new Card("Statue of Liberty", "自由女神像", CardColor.Blue, Scenery.None),
            new Card("fighter plane", "战斗机", CardColor.Blue, Scenery.None),
            new Card("hippo", "河马", CardColor.Blue, Scenery.Forest),
            new Card("helicopter", "直升机", CardColor.Blue, Scenery.None),
            new Card("Eiffel Tower", "埃菲尔铁塔", CardColor.Blue, Scenery.None),
            new Card("crane", "鹤", CardColor.Blue, Scenery.None),
            new Card("digger", "挖掘机", CardColor.Blue, Scenery.None),
            new Card("sea horse", "海马", CardColor.Blue, Scenery.Sea),
            new Card("seagull", "海鸥", CardColor.Blue, Scenery.None),
            new Card("eagle", "鹰", CardColor.Blue, Scenery.None),
            new Card("earth", "地球", CardColor.Blue, Scenery.None),
            new Card("hot air balloon", "热气球", CardColor.Blue, Scenery.None),
            new Card("rocket", "火箭", CardColor.Blue, Scenery.None),

            new Card("snake", "蛇", CardColor.Green, Scenery.None),
            new Card("ladybug", "七星瓢虫", CardColor.Green, Scenery.None),
            new Card("ant", "蚂蚁", CardColor.Green, Scenery.None),
            new Card("cow", "奶牛", CardColor.Green, Scenery.Forest),
            new Card("mantis", "螳螂", CardColor.Green, Scenery.None),
            new Card("wasp", "黄蜂", CardColor.Green, Scenery.None),
            new Card("dragonfly", "蜻蜓", CardColor.Green, Scenery.None),
            new Card("frog", "青蛙", CardColor.Green, Scenery.None),
            new Card("ambulance", "救护车", CardColor.Green, Scenery.None),
            new Card("hoist", "吊车", CardColor.Green, Scenery.None),
            new Card("goat", "山羊", CardColor.Green, Scenery.Forest),
            new Card("pig", "猪", CardColor.Green, Scenery.Forest),
            new Card("rooster", "公鸡", CardColor.Green, Scenery.None),
            new Card("sheep", "绵羊", CardColor.Green, Scenery.Forest),
            new Card("zebra", "斑马", CardColor.Green, Scenery.Forest),
            new Card("rhino", "犀牛", CardColor.Green, Scenery.Forest),
            new Card("parrot", "鹦鹉", CardColor.Green, Scenery.None),
            new Card("butterfly", "蝴蝶", CardColor.Green, Scenery.None),
            new Card("SUV", "越野车", CardColor.Green, Scenery.None),

            new Card("shark", "鲨鱼", CardColor.Purple, Scenery.Sea),
            new Card("tornado", "龙卷风", CardColor.Purple, Scenery.None),
            new Card("manta ray", "魔鬼鱼", CardColor.Purple, Scenery.Sea),
            new Card("lionfish", "狮子鱼", CardColor.Purple, Scenery.Sea),
            new Card("crow", "乌鸦", CardColor.Purple, Scenery.None),
            new Card("solar system", "太阳系", CardColor.Purple, Scenery.None),
            new Card("clownfish", "小丑鱼", CardColor.Purple, Scenery.Sea),
            new Card("jellyfish", "水母", CardColor.Purple, Scenery.Sea),
            new Card("lightning", "闪电", CardColor.Purple, Scenery.None),
            new Card("turtle", "海龟", CardColor.Purple, Scenery.Sea),
            new Card("fireworks", "烟花", CardColor.Purple, Scenery.None),
            new Card("fire", "火", CardColor.Purple, Scenery.None),
            new Card("squid", "乌贼", CardColor.Purple, Scenery.Sea),
            new Card("bat", "蝙蝠", CardColor.Purple, Scenery.None),
            new Card("owl", "猫头鹰", CardColor.Purple, Scenery.None),
            new Card("whale", "鲸", CardColor.Purple, Scenery.Sea),
            new Card("dolphin", "海豚", CardColor.Purple, Scenery.Sea),
            new Card("ship", "轮船", CardColor.Purple, Scenery.None),
            new Card("starfish", "海星", CardColor.Purple, Scenery.Sea),
            new Card("polar bear", "北极熊", CardColor.Purple, Scenery.None),

            new Card("crab", "螃蟹", CardColor.Yellow, Scenery.None),
            new Card("robot", "机器人", CardColor.Yellow, Scenery.None),
            new Card("carnotaurus", "牛龙", CardColor.Yellow, Scenery.Forest),
            new Card("elephant", "大象", CardColor.Yellow, Scenery.Forest),
            new Card("volcano", "火山", CardColor.Yellow, Scenery.None),
            new Card("parasaurolophus", "副栉龙", CardColor.Yellow, Scenery.Forest),
            new Card("horse", "马", CardColor.Yellow, Scenery.Forest),
            new Card("roach", "蟑螂", CardColor.Yellow, Scenery.None),
            new Card("tractor", "拖拉机", CardColor.Yellow, Scenery.None),
            new Card("triceratops", "三角龙", CardColor.Yellow, Scenery.Forest),
            new Card("spinosaurus", "棘背龙", CardColor.Yellow, Scenery.Forest),
            new Card("brontosaurus", "雷龙", CardColor.Yellow, Scenery.Forest),
            new Card("stegosaurus", "剑龙", CardColor.Yellow, Scenery.Forest),
            new Card("velociraptor", "迅猛龙", CardColor.Yellow, Scenery.Forest),
            new Card("pterosaur", "翼龙", CardColor.Yellow, Scenery.Forest),
            new Card("camel", "骆驼", CardColor.Yellow, Scenery.Forest),
            new Card("fire truck", "消防车", CardColor.Yellow, Scenery.None),
            new Card("lizard", "蜥蜴", CardColor.Yellow, Scenery.None),
            new Card("ankylosaur", "甲龙", CardColor.Yellow, Scenery.Forest),
            new Card("tank", "坦克", CardColor.Yellow, Scenery.None),
            new Card("tyrannosaurus", "霸王龙", CardColor.Yellow, Scenery.None),
            new Card("scorpion", "蝎子", CardColor.Yellow, Scenery.None),
            new Card("car", "小轿车", CardColor.Yellow, Scenery.None),
            new Card("spider", "蜘蛛", CardColor.Yellow, Scenery.None),
            new Card("sparrow", "麻雀", CardColor.Yellow, Scenery.None),
            new Card("Labi Baby", "拉比熊", CardColor.Yellow, Scenery.None),
            new Card("dragon", "龙", CardColor.Yellow, Scenery.None),
            new Card("monkey", "猴子", CardColor.Yellow, Scenery.None),
            new Card("mouse", "老鼠", CardColor.Yellow, Scenery.None),
            new Card("panda", "熊猫", CardColor.Yellow, Scenery.None),
            new Card("pigeon", "鸽子", CardColor.Yellow, Scenery.None)
        };


        #region Singleton
        private CardStore() { }
        /// <summary>
        /// Created once during static initialization of the class; the private constructor blocks
        /// any other instance, so all callers share one cards array.
        /// </summary>
        private static readonly CardStore _instance = new CardStore();
        public static CardStore Instance { get { return _instance; } }
        #endregion

        #region Retrieval
        /// <summary>
        /// 红色卡
        /// </summary>
        public Card[] GetRedCards() {
            // Red begins at index 0, so the slice is 0 to 13.
            return GetSubCards(0, kRedCardCount);
        }

        /// <summary>
        /// 蓝色卡
        /// </summary>
        public Card[] GetBlueCards() {
            // Blue starts right after Red, at index 14, and its 18 cards end at 31.
            return GetSubCards(kRedCardCount, kBlueCardCount);
        }

        /// <summary>
        /// 绿色卡
        /// </summary>
        public Card[] GetGreenCards() {
            // 14 + 18 = 32, so Green covers 32 to 50.
            int startIndex = kRedCardCount + kBlueCardCount;
            return GetSubCards(startIndex, kGreenCardCount);
        }

        /// <summary>
        /// 紫色卡
        /// </summary>
        public Card[] GetPurpleCards() {
            // 14 + 18 + 19 = 51, so Purple covers 51 to 70.
            int startIndex = kRedCardCount + kBlueCardCount + kGreenCardCount;
            return GetSubCards(startIndex, kPurpleCardCount);
        }

        /// <summary>
        /// 黄色卡
        /// </summary>
        public Card[] GetYellowCards() {
            // Yellow starts at 14 + 18 + 19 + 20 = 71, giving indices 71 to 101.
            int startIndex = kRedCardCount + kBlueCardCount + kGreenCardCount + kPurpleCardCount;
            return GetSubCards(startIndex, kYellowCardCount);
        }

        /// <summary>
        /// Copies count references starting at startIndex into a new array, so each call returns a
        /// fresh array that callers may change without touching the store, while the Card objects
        /// themselves stay shared. A count of 0 returns an empty array, a negative count throws
        /// when the array is allocated, and a range past index 101 throws IndexOutOfRangeException
        /// part-way through the copy.
        /// </summary>
        private Card[] GetSubCards(int startIndex, int count) {
            Card[] subCards = new Card[count];
            int subIndex = 0;
            // startIndex and subIndex advance together while count runs down to 0, so (51, 20)
            // copies cards[51] to cards[70] into subCards[0] to subCards[19].
            while (count > 0) {
                subCards[subIndex++] = cards[startIndex++];
                count--;
            }
            return subCards;
        }
        #endregion

        #region Card Download
        /// <summary>
        /// Returns a fixed base address as a string; nothing in this class appends a card name to
        /// it or downloads from it.
        /// </summary>
        public static string cardDownloadLink { get { return "http://cards.example/cards/"; } }

        /// <summary>
        /// 卡片索引：
        /// 0-13为红色卡，
        /// 14-31为蓝色卡，
        /// 32-50绿色卡，
        /// 51-70为紫色卡，
        /// 71-101为黄色卡
        /// </summary>
        public static void CheckCards() {
            // Each group's header goes through LogError and its details through Log, so the
            // headers show at error level in the Unity console between the detail lines.
            UnityEngine.Debug.LogError("Red");
            PrintCardsInfo(Instance.GetRedCards());

            UnityEngine.Debug.LogError("Blue");
            PrintCardsInfo(Instance.GetBlueCards());

            UnityEngine.Debug.LogError("Green");
            PrintCardsInfo(Instance.GetGreenCards());

            UnityEngine.Debug.LogError("Purple");
            PrintCardsInfo(Instance.GetPurpleCards());

            UnityEngine.Debug.LogError("Yellow");
            PrintCardsInfo(Instance.GetYellowCards());
        }

        /// <summary>
        /// Reads the first and last entries, so it needs a non-empty array; every group CheckCards
        /// passes in has at least 14 cards. For Purple it logs 20, shark and polar bear.
        /// </summary>
        private static void PrintCardsInfo(Card[] cards) {
            UnityEngine.Debug.Log("Cards count: " + cards.Length);
            UnityEngine.Debug.Log("First: " + cards[0].name);
            UnityEngine.Debug.Log("Last: " + cards[cards.Length - 1].name);
        }
        #endregion
    }
}
