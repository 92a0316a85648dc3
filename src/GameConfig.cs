/*
 * Holds the game's tuning values as public static fields, and adds a few helpers for spawning and
 * naming. On Awake the component registers itself as the shared instance and fills a static list
 * of grid ids that lie inside a circle. getLocVector turns one of those ids back into a world
 * position. The other helpers draw random spawn positions, random enemy body lengths and random
 * display names; the name list is chosen by the device's system language. Static initializers run
 * in declaration order, so derived fields such as runSpeed are fixed when the class loads and do
 * not follow later changes to their inputs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

/// <summary>
/// A MonoBehaviour, so that Awake can build the location-id grid when the component is created.
/// Almost everything else is static and can be read without an instance, but getLocVector only
/// accepts ids once that grid exists.
/// </summary>
public class GameConfig : MonoBehaviour
{
    // 玩家和怪物运行速度
    public static float speed = 1.5f;

    // 计算暴血｜加速所用速度
    public static float runSpeed = 2 * speed;

    //经典模式怪物数量 
    public static int classicEnemyNum = 13;

    //限时模式怪物数量 
    public static int limitEnemyNum = 13;

    //PVE大逃杀敌人数量 
    public static int pveRoyaleEnemyNum = 29;

    // 限时模式存在时间
    public static float limitModeTime = 300f;

    // 普通暴血吃食物间隔(s)
    public static float runBloodInterval = 1f / 2;

    // 大逃杀暴血间隔(s)
    public static float runBloodIntervalForRoyale = 1f * 2;

    //pve经典和限时模式生成食物
    public static int pveNormalFoodNum = 150;
    /// <summary>
    /// With the shown values this is twice pveNormalFoodNum (300 against 150).
    /// </summary>
    public static int pveMaxFoodNum = 300;

    //pvp经典和限时模式生成食物
    public static int pvpNormalFoodNum = 75;
    /// <summary>
    /// The PVP counts are smaller than the PVE ones: 75 normal and 200 at most.
    /// </summary>
    public static int pvpMaxFoodNum = 200;

    //pve大逃杀生成食物
    public static int pveRoyaleMaxFoodNum = 600;
    /// <summary>
    /// Unlike the other two food pairs, the max field is declared before the normal one here; the
    /// values are still ordered 400 below 600.
    /// </summary>
    public static int pveRoyaleNormalFoodNum = 400;

    //英雄和怪物移动边界
    public static float minX = -10.24f;
    /// <summary>
    /// The four bounds form a square centred on the origin, 20.48 units on each side.
    /// get_random_pos scales each bound by 4/5, so random positions stay within ±8.192.
    /// </summary>
    public static float maxX = 10.24f;
    public static float minY = -10.24f;
    public static float maxY = 10.24f;

    //身体块重合的最小间距
    public static float minBodyDistance = 0.15f;

    //经典模式
    public static int classicMode = 0;

    //限时模式
    public static int limitMode = 1;

    //自由pvp模式
    public static int pvpFreeMode = 2;

    //PVE大逃杀模式
    public static int pveRoyaleMode = 3;

    //PVP大逃杀模式
    public static int pvpRoyaleMode = 4;

    //方块模式
    public static int pveBlockMode = 5;

    //天空模式
    public static int pveSkyMode = 6;

    //颜色模式
    public static int pveColorMode = 7;

    // 新玩家和怪物分裂时候，分裂出来的块数和主体块数
    public static int len2Body = 6;

    // 玩家和怪物默认长度
    public static int defaultBodyLen = 18;

    // pve模式玩家的初始长度
    public static int playerPveInitBodyLen = 2 * defaultBodyLen;

    // 玩家是否有食物被吸到附近
    public static float pullFoodDistance = 0.4f;

    public static string defaultPasswd = "111111";

    // 玩家阵亡后，玩家选择复活道具倒计时时间
    public static int maxReliveCountdownTime = 5;

    // 调试模式,为真的时候使用调试IP
    public static bool isDebug = false;

    public static string debugIP = "192.168.88.124";   // 调试IP
    public static string releaseDNS = "game-server.example";


    // 玩家复活后，保护期时间
    public static float protectTime = 5f;

    //测试用联网但是是AI行为的玩家
    public static bool bTestAIPlayer = false;

    // 强制移动,外加防止强制冲技能带来的暴血加速效果
    public static float fForceMoveDistance = 2 * runSpeed;

    /// <summary>
    /// Public, so Unity serializes it and it is filled per component in the Inspector rather than
    /// shared statically. Nothing in this class reads it.
    /// </summary>
    public Sprite[] bodyList;

    /// <summary>
    /// Assigned by Awake and created on demand by GetInstance. If several GameConfig components
    /// exist, the one whose Awake ran last is the one held here.
    /// </summary>
    public static GameConfig _instance;

    //最大背包容量
    public static int maxBagItem = 20;

    //存放初始化得到的所有可以用的起始即解触发点位置id
    public static List<int> arrAllRoyaleLocId = new List<int>();

    //大逃杀pve模式依赖，用于计算id的相关距离参数
    public static float fDistanceLocId = 3.5f;
    /// <summary>
    /// Offset added to each grid coordinate so it is stored as a non-negative number. For example,
    /// i = -2 is stored as 98.
    /// </summary>
    public static int iAddIndex = 100;
    /// <summary>
    /// Multiplier that places the offset x coordinate above the offset y coordinate in one int.
    /// Decoding with / and % only works while the offset y stays between 0 and 999.
    /// </summary>
    public static int iMulIndex = 1000;

    //拖尾移动时，每次计算移动的时间间隔
    public static float fMoveBodyClock = 0.05f;

    //计算包块重叠需要的最小间距
    public static int iBodyPathDis = (int)(minBodyDistance / (fMoveBodyClock * speed));
    /// <summary>
    /// Read only by getRandEnemyName, which ignores the device language. Entries that appear more
    /// than once are drawn proportionally more often.
    /// </summary>
    public static string[] EnemyNameList = {
			// 印尼百大人名
			"Nicholas Saputra",
            "Dian Sastrowardoyo",
            "Tora Sudiro",
            "Luna Maya",
            "Titi Kamal",
            "Bunga Citra Lestari",
            "Tukul Arwana",
            "Anjasmara",
            "Roro Fitria",
            "Raffi Ahmad",

            // 百大白人人名
			"RIHANNA",
            "ADELE",
            "TAYLOR SWIFT",
            "LADY GAGA",
            "SHAKIRA",
            "Choi Siwon",
            "Michael Fassbender",
            "T.O.P BIGBANG",
            "Jamie Dornan",
            "Chris Carmack",
            "Emilia Clarke",
            "Ana De Armaz",
            "Camilia Belle",
            "Chloe Grace Moretz",
            "Liza Soberano",
            "Golshifteh Farahani",
            "Emma Watson",
            "Jourdan Dunn",
            "Gal Gadot",
            "Nana ",

            // 百大阿拉伯语世界姓名
			"Arshaka",
            "Arsyil",
            "HAJI",
            "BRASIL",
            "Ranveer",
            "AZZAM",
            "Mikayla",
            "Karo",
            "Alfarizi",
            "KRISTIAN",
            "AHMAD",
            "Azka",
            "Arzhanka",
            "Aerilyn",
            "Bellvania",
            "Cintakirana",
            "Muharram",
            "Jizzy Pearl Bastian",
            "Gelar",
            "FILIPINA",
            "Alkatiri",
            "Elshanum",
            "Althafarizqi",
            "ALFA",
            "Aimar",
            "Arnes",
            "RAFA",
            "ATHAYA",
            "Athafariz",
            "Arafah",
            "Diandra",
            "Alawiyah",
            "Dzakiandra",
            "Kholil",
            "ARDA",
            "Althafariz",
            "Kiandra",
            "sya'ban",
            "Arzanka",
            "Azzahidi",
            "Kahfi",
            "Cantik",
            "Attamimi",
            "Albifardzan",
            "AURORA",
            "GRACIA",
            "Alfiansyah",
            "Althaf",
            "Pratama",
            "Syahrizal",
            "Albiansyah",
            "DIVA",
            "Alrafaeyza",
            "Anbiya",
            "Arrazka",
            "Kaifa",
            "NIZAM",
            "NAJWA",
            "Latuconsina",
            "Ahcy",
            "AZURA",
            "Hamka",
            "KAFKA",
            "Joy",
            "Al Barra",
            "Fatharian",
            "Dillah",
            "Mandailing",
            "AGATHA",
            "Royani",
            "Amalul",
            "Assegaf",

            // 百大印尼人人名
			"Dwi",
            "Muhammad",
            "Nur",
            "Dewi",
            "Tri",
            "Dian",
            "Sri",
            "Putri",
            "Yuni",
            "Saputra",
            "Wulan",
            "Anggraini",
            "Diana",
            "Hadi",
            "Angga",
            "Prima",
            "Amelia",
            "Surya",
            "Aulia",
            "Achmad",
            "Astuti",
            "Irma",
            "Novi",
            "Raden",
            "Endah",
            "Eva",
            "Hendra",
            "Hidayat",
            "Bagus",
            "M.",
            "Arief",
            "Citra",
            "Devi",
            "Dina",
            "Amalia",
            "Utami",
            "Puji",
            "Maya",
            "Yulia",
            "Wahyuni",
            "Rini",
            "Rizky",
            "Setiawan",
            "Abdul",
            "Made",
            "Agustina",
            "Diah",
            "Intan",
            "Widya",
            "Rina",
            "Ade",
            "Yunita",
            "Rahayu",
            "Putu",
            "Handayani",
            "Nugroho",
            "Ria",
            "Aditya",
            "Novita",
            "Kurnia",
            "Fitria",
            "Rahmawati",
            "Retno",
            "Kusuma",
            "Muhamad",
            "Lestari",
            "Anita",
            "Bayu",
            "Fajar",
            "Wulandari",
            "Kartika",
            "Pratiwi",
            "Ratih",
            "Maria",
            "Rizki",
            "Dyah",
            "Indra",
            "Ari",
            "Eka",
            "Puspita",
            "Arif",
            "Ni",
            "Putra",
            "Nurul",
            "Eko",
            "Adi",
            "Budi",
            "I",
            "Kurniawan",
            "Ahmad",
            "Agung",
            "Ratna",
            "Andi",
            "Fitri",
            "Ika",
            "Agus",
            "Indah",
            "Siti",
            "Sari",
            "Ayu",
            "Wahyu",

            // 百大印尼地区
			"Sumatra Barat",
            "Riau",
            "Kepulauan Riau",
            "Jambi",
            "Sumatra Selatan",
            "Lampung",
            "Tenggara Barat",
            "Sumatra Utara",
            "Nusa Tenggara",
            "Sulawesi",
            "Gorontalo",
            "Maluku",
            "Java",

            // 百大印尼演员
			"Christine Hakim",
            "Pierre Coffin",
            "Joe Taslim",
            "Ario Bayu",
            "Atiqah Hasiholan",
            "Iko Uwais",
            "Nicholas Saputra",
            "Wulan Guritno",
            "Cinta Laura Kiehl",
            "Tania Gunadi",
            "Agung Udijana",
            "Rahayu Saraswati",
            "Yayan Ruhian",
            "Tio Pakusadewo",

            // 百大旅游城市|岛屿
			"Bali",
            "Jakarta",
            "Comodo Island",
            "Bandung",
            "Raja Ampat",
            "Lombok Island",
            "Bunaken",
            "Tana Toraja",
            "Borobudur Temple",
            "Surabaya",

            // 中文姓名
			"刘波",
            "李刚",
            "李海",
            "张勇",
            "王军",
            "王勇",
            "张伟",
            "刘伟",
            "王伟",
            "李伟",
            "クール",
            "天然呆",
            "^爱你✔",
            "爱你",
            "爱到疯",
            "想你、想到死",
            "零°C的心，100°C的爱",
            "我爱她，她叫韦一。",
            "宗憲",
            "欣儀",
            "志強",
            "淑芬",
            "俊傑",
            "惠如",
            "怡君",
            "志豪",
            "脱离黄钻用户",
            "凡凡欢迎回来",
            "繁华世界我们单纯",
            "我执皆因你值",
            "酷酷猫",
            "城堡下的诡洞",
            "淺笑嫣然",
            "長吥夶",
            "尐样贼拽",
            "那是完全的覺悟丶",
            "他叫我滚",
            "ve萌你心de女人",
            "红颜丶格子控",
            "红衣女子i",
            "美女爱穿妥协",
            "此女子不温柔不体贴",
            "先生邇真帥",
            "穿裙子倒立",
            "唸j廴亼",
            "in味尐釹馆",
            "哪艏婧謌",
            "袹迣鯖",
            "平底鞋女孩不自卑o",
            "恋爱达人",
            "掀起刘海女汉纸",
            "褐色美瞳片",
            "恋梦菇凉",
            "照不完的美",
            "非良人何须情深",
            "两情相悦",
            "非我良者怎知我心",
            "场以散故人亦相离",
            "兄弟借个自由点",
            "1个狠oK的男人",
            "胖次超人",
            "o龍爺",
            "珴芯疼的厲害",
            "逝水无痕",
            "醉酒成梦",
            "野爹",
            "鈊囚箛島",
            "仅有一颗心",
            "羙莮坯",
            "指尖星光在流浪",
            "哥贱到你烦",
            "爱情徒有虚名",
            "兄弟不哭站起来",
            "箛島逑貹",
            "男神",
            "酒鵟垍負",
            "萌男神会发光",
            "嘶哑情歌",
            "哆凊哋亾縂",
            "小三小三小小三",
            "微笑丶纯属礼貌",
            "情何已",
            "情何已",
            "姐木心肿么记伱",
            "嘿先生",
            "僞鎻",
            "距離産生小3丶",
            "简爱",
            "是是非非",
            "笑扯了嘴角",
            "陌上柳絮",
            "橘虞",
            "紫色蒲公英",
            "曲漾",
            "预见",
            "欠削",
            "抽风丶",
            "土匪i",
            "期限",
            "幸福丶如此",
            "媛若惜",
            "羡鱼",
            "范er",
            "久钝",
            "命你",
            "凯爷哇",
            "蓝衬衫",
            "七夜",
            "七末尾",
            "墨渊",
            "febian冷静",
      //华语乐坛

      "张韶涵",
      "张柏芝",
      "蔡依林",
      "王力宏",
      "林俊杰",
      "王心凌",
      "王菲",
      "五月天",
      "花儿乐队",
      "谢娜",
      "梁静茹",
      "刘若英",
      "任贤齐",
      "周笔畅",
      "萧亚轩",
      "张信哲",
      "孙燕姿",
      "韩红",
      "周华健",
      "后弦",
      "许巍",
      "戴佩妮",
      "伍佰",
      "罗志祥",
      "古天乐",
      "羽泉",
      "何润东",
      "F.I.R",
      "刀郎",
      "水木年华",
      "金莎",
      "谢霆锋",
      "潘玮柏",
      "郑源",
      "胡彦斌",
      "光良",
      "孙楠",
      "吴克群",
      "阿杜",
      "徐若瑄",
      "南拳妈妈",
      "黄家驹",
      "张惠妹",
      "弦子",
      "陶喆",
      "曹格",
      "张靓颖",
      "陈小春",
      "何洁",
      "周传雄",
      "黎明",
      "莫文蔚",
      "游鸿明",
      "庞龙",
      "动力火车",
      "张栋梁",
      "白雪",
      "陈慧琳",
      "王强",
      "王蓉",
      "张宇",
      "爱乐团",
      ".卓文萱",
      "成龙",
      "郭富城",
      "蔡琴",
      "阿牛",
      "梁咏琪",
      "齐秦",
      "范玮琪",
      "郑智化",
      "李宇春",
      "朴树",
      "林志颖",
      "黄雅莉",
      "宋祖英",
      "陈奕迅",
      "温岚",
      "卓依婷",
      "李圣杰",
      "郭德纲",
      "黄立行",
      "刘欢",
      "香香",
      "费玉清",
      "卫兰",
      "伊能静",
      "刘亦菲",
      "韩雪",
      "郑秀文",
      "容祖儿",
      "侧田",
      "赵薇",
      "安又琪",
      "Tank",
      //唐诗宋词
      "李白",
      "杜甫",
      "白居易",
      "岑参",
      "王维",
      "孟浩然",
      "贺知章",
      "王勃",
      "李商隐",
      "杜牧",
      "李贺",
      "柳宗元",
      "崔颢",
      "孟郊",
      "刘禹锡",
      "陈子昂",
      "岑参",
      "韩愈",
      "贾岛",
      "高适",
      "李贺",
      "骆宾王",
      "李煜",
      "卢照邻",
      "王昌龄",
      "王之焕",
      "李清照",
      "黄庭坚",
      "苏轼",
      "王安石",
      "欧阳修",
      "文天祥",
      "杨万里",
      "陆游",
      "范仲淹",
      "杨万里",
      "岳飞",
      "晏殊",
      "朱熹",
      "沈括",
      "柳永",
      "秦观",
      "辛弃疾",
      "王冕",
      "于谦",
      "龚自珍",
      "曹雪芹",
      "纳兰性德"
    };

    /// <summary>
    /// Returned by getRandDefaultUserName when the system language is any Chinese variant.
    /// </summary>
    public static string[] defaultChineseUserName = {

      // 中文姓名
			"刘波",
      "李刚",
      "李海",
      "张勇",
      "王军",
      "王勇",
      "张伟",
      "刘伟",
      "王伟",
      "李伟",
      //华语乐坛
			"张韶涵",
      "张柏芝",
      "蔡依林",
      "王力宏",
      "林俊杰",
      "王心凌",
      "王菲",
      "五月天",
      "花儿乐队",
      "谢娜",
      "梁静茹",
      "刘若英",
      "任贤齐",
      "周笔畅",
      "萧亚轩",
      "张信哲",
      "孙燕姿",
      "韩红",
      "周华健",
      "后弦",
      "许巍",
      "戴佩妮",
      "伍佰",
      "罗志祥",
      "古天乐",
      "羽泉",
      "何润东",
      "F.I.R",
      "刀郎",
      "水木年华",
      "金莎",
      "谢霆锋",
      "潘玮柏",
      "郑源",
      "胡彦斌",
      "光良",
      "孙楠",
      "吴克群",
      "阿杜",
      "徐若瑄",
      "南拳妈妈",
      "黄家驹",
      "张惠妹",
      "弦子",
      "陶喆",
      "曹格",
      "张靓颖",
      "陈小春",
      "何洁",
      "周传雄",
      "黎明",
      "莫文蔚",
      "游鸿明",
      "庞龙",
      "动力火车",
      "张栋梁",
      "白雪",
      "陈慧琳",
      "王强",
      "王蓉",
      "张宇",
      "爱乐团",
      ".卓文萱",
      "成龙",
      "郭富城",
      "蔡琴",
      "阿牛",
      "梁咏琪",
      "齐秦",
      "范玮琪",
      "郑智化",
      "李宇春",
      "朴树",
      "林志颖",
      "黄雅莉",
      "宋祖英",
      "陈奕迅",
      "温岚",
      "卓依婷",
      "李圣杰",
      "郭德纲",
      "黄立行",
      "刘欢",
      "香香",
      "费玉清",
      "卫兰",
      "伊能静",
      "刘亦菲",
      "韩雪",
      "郑秀文",
      "容祖儿",
      "侧田",
      "赵薇",
      "安又琪",
      "Tank",
            //唐诗宋词
			"李白",
      "杜甫",
      "白居易",
      "岑参",
      "王维",
      "孟浩然",
      "贺知章",
      "王勃",
      "李商隐",
      "杜牧",
      "李贺",
      "柳宗元",
      "崔颢",
      "孟郊",
      "刘禹锡",
      "陈子昂",
      "岑参",
      "韩愈",
      "贾岛",
      "高适",
      "李贺",
      "骆宾王",
      "李煜",
      "卢照邻",
      "王昌龄",
      "王之焕",
      "李清照",
      "黄庭坚",
      "苏轼",
      "王安石",
      "欧阳修",
      "文天祥",
      "杨万里",
      "陆游",
      "范仲淹",
      "杨万里",
      "岳飞",
      "晏殊",
      "朱熹",
      "沈括",
      "柳永",
      "秦观",
      "辛弃疾",
      "王冕",
      "于谦",
      "龚自珍",
      "曹雪芹",
      "纳兰性德"
    };

    /// <summary>
    /// Returned by getRandDefaultUserName when the system language is Arabic.
    /// </summary>
    public static string[] defaultArabicUserName = { // 百大阿拉伯语世界姓名
			"RIHANNA",
      "ADELE",
      "TAYLOR SWIFT",
      "LADY GAGA",
      "SHAKIRA",
      "Choi Siwon",
      "Michael Fassbender",
      "T.O.P BIGBANG",
      "Jamie Dornan",
      "Chris Carmack",
      "Arshaka",
      "Arsyil",
      "HAJI",
      "BRASIL",
      "Ranveer",
      "AZZAM",
      "Mikayla",
      "Karo",
      "Alfarizi",
      "KRISTIAN",
      "AHMAD",
      "Azka",
      "Arzhanka",
      "Aerilyn",
      "Bellvania",
      "Cintakirana",
      "Muharram",
      "Jizzy Pearl Bastian",
      "Gelar",
      "FILIPINA",
      "Diandra",
      "Alawiyah",
      "Dzakiandra",
      "Kholil",
      "ARDA",
      "Althafariz",
      "Kiandra",
      "sya'ban",
      "Arzanka",
      "Azzahidi",
      "Kahfi",
      "Cantik",
      "Attamimi",
      "Albifardzan",
      "AURORA",
      "GRACIA",
      "Alfiansyah",
      "Althaf",
      "Pratama",
      "Syahrizal",
      "Albiansyah",
      "DIVA",
      "Alrafaeyza",
      "Anbiya",
      "Arrazka",
      "Kaifa",
      "NIZAM",
      "NAJWA",
      "Latuconsina",
      "Ahcy",
      "AZURA",
      "Hamka",
      "KAFKA",
      "Joy",
      "Al Barra",
      "Fatharian",
      "Dillah",
      "Mandailing",
      "AGATHA",
      "Royani",
      "Amalul",
      "Assegaf",

            // 百大印尼人人名
			"Dwi",
      "Muhammad",
      "Nur",
      "Dewi",
      "Tri",
      "Dian",
      "Sri",
      "Putri",
      "Yuni",
      "Saputra",
      "Wulan",
      "Anggraini",
      "Diana",
      "Hadi",
      "Angga",
      "Prima",
      "Amelia",
      "Surya",
      "Aulia",
      "Achmad",
      "Astuti",
      "Irma",
      "Novi",
      "Raden",
      "Endah",
      "Eva",
      "Hendra",
      "Hidayat",
      "Bagus",
      "M.",
      "Arief",
      "Citra",
      "Devi",
      "Dina",
      "Amalia",
      "Utami",
      "Puji",
      "Maya",
      "Yulia",
      "Wahyuni",
      "Rini",
      "Rizky",
      "Setiawan",
      "Abdul",
      "Made",
      "Agustina",
      "Diah",
      "Intan" };

    /// <summary>
    /// Fallback list for getRandDefaultUserName when the language is neither Chinese nor Arabic.
    /// </summary>
    public static string[] defaultEnglishUserName = { //百大印尼人名
			"Nicholas Saputra",
      "Dian Sastrowardoyo",
      "Tora Sudiro",
      "Luna Maya",
      "Titi Kamal",
      "Bunga Citra Lestari",
      "Tukul Arwana",
      "Anjasmara",
      "Roro Fitria",
      "Raffi Ahmad",

      // 百大白人人名
			"RIHANNA",
      "ADELE",
      "TAYLOR SWIFT",
      "LADY GAGA",
      "SHAKIRA",
      "Choi Siwon",
      "Michael Fassbender",
      "T.O.P BIGBANG",
      "Jamie Dornan",
      "Chris Carmack",
      "Emilia Clarke",
      "Ana De Armaz",
      "Camilia Belle",
      "Chloe Grace Moretz",
      "Liza Soberano",
      "Golshifteh Farahani",
      "Emma Watson",
      "Jourdan Dunn",
      "Gal Gadot",
      "Nana ",

            // 百大阿拉伯语世界姓名
			"Arshaka",
      "Arsyil",
      "HAJI",
      "BRASIL",
      "Ranveer",
      "AZZAM",
      "Mikayla",
      "Karo",
      "Alfarizi",
      "KRISTIAN",
      "AHMAD",
      "Azka",
      "Arzhanka",
      "Aerilyn",
      "Bellvania",
      "Cintakirana",
      "Muharram",
      "Jizzy Pearl Bastian",
      "Gelar",
      "FILIPINA",
      "Alkatiri",
      "Elshanum",
      "Althafarizqi",
      "ALFA",
      "Aimar",
      "Arnes",
      "RAFA",
      "ATHAYA",
      "Athafariz",
      "Arafah",
      "Diandra",
      "Alawiyah",
      "Dzakiandra",
      "Kholil",
      "ARDA",
      "Althafariz",
      "Kiandra",
      "sya'ban",
      "Arzanka",
      "Azzahidi",
      "Kahfi",
      "Cantik",
      "Attamimi",
      "Albifardzan",
      "AURORA",
      "GRACIA",
      "Alfiansyah",
      "Althaf",
      "Pratama",
      "Syahrizal",
      "Albiansyah",
      "DIVA",
      "Alrafaeyza",
      "Anbiya",
      "Arrazka",
      "Kaifa",
      "NIZAM",
      "NAJWA",
      "Latuconsina",
      "Ahcy",
      "AZURA",
      "Hamka",
      "KAFKA",
      "Joy",
      "Al Barra",
      "Fatharian",
      "Dillah",
      "Mandailing",
      "AGATHA",
      "Royani",
      "Amalul",
      "Assegaf",

            // 百大印尼人人名
			"Dwi",
      "Muhammad",
      "Nur",
      "Dewi",
      "Tri",
      "Dian",
      "Sri",
      "Putri",
      "Yuni",
      "Saputra",
      "Wulan",
      "Anggraini",
      "Diana",
      "Hadi",
      "Angga",
      "Prima",
      "Amelia",
      "Surya",
      "Aulia",
      "Achmad",
      "Astuti",
      "Irma",
      "Novi",
      "Raden",
      "Endah",
      "Eva",
      "Hendra",
      "Hidayat",
      "Bagus",
      "M.",
      "Arief",
      "Citra",
      "Devi",
      "Dina",
      "Amalia",
      "Utami",
      "Puji",
      "Maya",
      "Yulia",
      "Wahyuni",
      "Rini",
      "Rizky",
      "Setiawan",
      "Abdul",
      "Made",
      "Agustina",
      "Diah",
      "Intan",
      "Widya",
      "Rina",
      "Ade",
      "Yunita",
      "Rahayu",
      "Putu",
      "Handayani",
      "Nugroho",
      "Ria",
      "Aditya",
      "Novita",
      "Kurnia",
      "Fitria",
      "Rahmawati",
      "Retno",
      "Kusuma",
      "Muhamad",
      "Lestari",
      "Anita",
      "Bayu",
      "Fajar",
      "Wulandari",
      "Kartika",
      "Pratiwi",
      "Ratih",
      "Maria",
      "Rizki",
      "Dyah",
      "Indra",
      "Ari",
      "Eka",
      "Puspita",
      "Arif",
      "Ni",
      "Putra",
      "Nurul",
      "Eko",
      "Adi",
      "Budi",
      "I",
      "Kurniawan",
      "Ahmad",
      "Agung",
      "Ratna",
      "Andi",
      "Fitri",
      "Ika",
      "Agus",
      "Indah",
      "Siti",
      "Sari",
      "Ayu",
      "Wahyu",

            // 百大印尼地区
			"Sumatra Barat",
      "Riau",
      "Kepulauan Riau",
      "Jambi",
      "Sumatra Selatan",
      "Lampung",
      "Tenggara Barat",
      "Sumatra Utara",
      "Nusa Tenggara",
      "Sulawesi",
      "Gorontalo",
      "Maluku",
      "Java",

            // 百大印尼演员
			"Christine Hakim",
      "Pierre Coffin",
      "Joe Taslim",
      "Ario Bayu",
      "Atiqah Hasiholan",
      "Iko Uwais",
      "Nicholas Saputra",
      "Wulan Guritno",
      "Cinta Laura Kiehl",
      "Tania Gunadi",
      "Agung Udijana",
      "Rahayu Saraswati",
      "Yayan Ruhian",
      "Tio Pakusadewo",

            // 百大旅游城市|岛屿
			"Bali",
      "Jakarta",
      "Comodo Island",
      "Bandung",
      "Raja Ampat",
      "Lombok Island",
      "Bunaken",
      "Tana Toraja",
      "Borobudur Temple",
      "Surabaya"
    };

    void Start()
    {
    }

    /// <summary>
    /// Builds every grid id whose point lies within a circle of the royale radius, for getLocVector
    /// to validate and decode. It runs only when the static list is empty, so repeated Awake calls
    /// or extra instances do not add duplicate ids.
    /// </summary>
    void checkInitAllRoyaleLocId()
    {
        // Converts the world radius into a whole number of grid steps, pulled in by half a step
        // before truncating. For example, a radius of 20 gives 20 / 3.5 - 0.5 = 5.21, which
        // truncates to 5.
        int iTrueR = (int)(RoyaleSpawn.fDefaultPoisonRadius / fDistanceLocId - 0.5);
        // The radius is computed before this check. The early return only skips the loops.
        if (arrAllRoyaleLocId.Count > 0)
        {
            return;
        }
        // Walks the square from -iTrueR to iTrueR on both axes and keeps only the points inside
        // the circle. With iTrueR = 5, the point (3, 4) is kept because 9 + 16 = 25, while (4, 4)
        // gives 32 and is skipped.
        for (int i = -iTrueR; i <= iTrueR; i++)
        {
            for (int j = -iTrueR; j <= iTrueR; j++)
            {
                int iLocId = 0;
                // The inclusive comparison keeps points that lie exactly on the circle's edge.
                if (i * i + j * j <= iTrueR * iTrueR)
                {
                    // Packs both coordinates into one int. For example, i = -2 and j = 3 give 98 *
                    // 1000 + 103 = 98103.
                    iLocId = (iAddIndex + i) * iMulIndex + ( iAddIndex + j);
                    arrAllRoyaleLocId.Add(iLocId);
                }
            }
        }
    }

    // 获取每一个坐标点
    public static Vector2 getLocVector(int iLocId)
    {
        // Also the value returned for an unknown id. That is the same vector the valid centre id
        // 100100 decodes to, so a caller cannot tell the two cases apart from the result.
        Vector2 vec = new Vector2(0, 0);
        int x = 0;
        int y = 0;
        // A linear search of the static list. Before checkInitAllRoyaleLocId has run the list is
        // empty, so every id is rejected here.
        if (arrAllRoyaleLocId.IndexOf(iLocId) < 0)
        {
            Debug.Log("输入的iLocId错误, iLocId: " + iLocId);
            return vec;
        }
        // Reverses the packing. For 98103, the remainder 103 minus 100 gives y = 3, and the
        // quotient 98 minus 100 gives x = -2.
        y = iLocId % iMulIndex - iAddIndex;
        x = iLocId/ iMulIndex - iAddIndex;
        // Scales the grid coordinates by the spacing, so 98103 becomes (-7, 10.5).
        vec = new Vector2(x * fDistanceLocId, y * fDistanceLocId);
        return vec;
    }

    void Awake()
    {
        // Registers the instance before building the grid, so GetInstance returns this component
        // even if grid building fails.
        _instance = this;
        checkInitAllRoyaleLocId();
    }

    public static GameConfig GetInstance()
    {
        // Unity's overloaded == also treats a destroyed component as null, so a destroyed instance
        // is replaced here too.
        if (_instance == null)
        {
            // Added to a new GameObject so that Awake runs and builds the spawn grid.
            _instance = new GameObject("GameConfig").AddComponent<GameConfig>();
        }
        return _instance;
    }

    void Update()
    {
    }

    public static Vector2 get_random_pos()
    {
        // Unity's float Random.Range includes both ends, so each axis falls within ±8.192 with the
        // shown bounds. Each call draws a new point.
        return new Vector2(
            UnityEngine.Random.Range(minX * 4.0f / 5.0f, maxX * 4.0f / 5.0f),
            UnityEngine.Random.Range(minY * 4.0f / 5.0f, maxY * 4.0f / 5.0f));
    }

    //随机返回非Royale模式体长度
    public static int ramdon_comm_enemy_body_len()
    {
        // The int overload excludes its upper bound, so random is 0 to 999. The branches below
        // then take 149, 151, 250 and 450 of those values: about 15%, 15%, 25% and 45%.
        int random = UnityEngine.Random.Range(0, 1000);
        // This starting value is overwritten by every branch below.
        int body = defaultBodyLen;
        if (random > 850)
        {
            // Taken for 851 to 999. The int Range excludes 200, so the length is 100 to 299.
            body = 100 + UnityEngine.Random.Range(0, 200);
        }
        else if (random >= 700)
        {
            // Taken for 700 to 850, which includes 850 because the first branch needs more than
            // 850. The length is 100 to 199.
            body = 100 + UnityEngine.Random.Range(0, 100);
        }
        else if (random >= 450)
        {
            // Taken for 450 to 699. The length is 50 to 99.
            body = UnityEngine.Random.Range(50, 100);
        }
        else
        {
            // Taken for 0 to 449. The length runs from defaultBodyLen (18) to 49; this assumes
            // defaultBodyLen stays below 50.
            body = UnityEngine.Random.Range(defaultBodyLen, 50);
        }
        return body;
    }

    //随机返回Royale模式体长度
    public static int ramdon_royale_enemy_body_len()
    {
        int body = 0;
        // The length is 18 to 99, because the int Range excludes 100.
        body = UnityEngine.Random.Range(defaultBodyLen, 100);
        return body;
    }

    public static bool isChineseLanguage()
    {
        // Counts the generic Chinese value and both script variants as Chinese.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified
            || Application.systemLanguage == SystemLanguage.Chinese
            || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            return true;
        }
        return false;
    }

    public static bool isArabicLanguage()
    {
        if (Application.systemLanguage == SystemLanguage.Arabic)
        {
            return true;
        }

        return false;
    }

    public static string getRandDefaultUserName()
    {
		int ramdon;
		// Chinese is checked before Arabic, and any other language falls to the last list. The int
		// Range excludes the array length, so the index is always valid as long as the chosen
		// array is not empty.
		if (GameConfig.isChineseLanguage()) {
			ramdon = UnityEngine.Random.Range (0, defaultChineseUserName.Length);
			return defaultChineseUserName [ramdon];
		} else if (GameConfig.isArabicLanguage ()) {
			ramdon = UnityEngine.Random.Range (0, defaultArabicUserName.Length);
			return defaultArabicUserName [ramdon];
		} else {
			ramdon = UnityEngine.Random.Range (0, defaultEnglishUserName.Length);
			return defaultEnglishUserName [ramdon];
		}
    }

    public static string getRandEnemyName()
    {
        // Picks uniformly from the combined list whatever the device language. An empty list would
        // make index 0 out of range.
        int ramdon = UnityEngine.Random.Range(0, GameConfig.EnemyNameList.Length);
        return EnemyNameList[ramdon];
    }
}
