using System;

/// <summary>
/// The entity class ids that GetClass answers (players, NPC kinds, dynamic and static objects),
/// the interaction rule types, and the groups of classes a side targets.
/// </summary>
[Serializable]
public class EntityData
{
    [NonSerialized]
    public static int Type012 = 12;

    [NonSerialized]
    public static int Type013 = 13;

    [NonSerialized]
    public static int Type016 = 16;

    [NonSerialized]
    public static int Type017 = 17;

    [NonSerialized]
    public static int Type018 = 18;

    [NonSerialized]
    public static int Type019 = 19;

    [NonSerialized]
    public static int Type020 = 20;

    [NonSerialized]
    public static int Type021 = 21;

    [NonSerialized]
    public static int Type022 = 22;

    [NonSerialized]
    public static int Type023 = 23;

    [NonSerialized]
    public static int Type024 = 24;

    [NonSerialized]
    public static int Type025 = 25;

    [NonSerialized]
    public static int Type026 = 26;

    [NonSerialized]
    public static int Type027 = 27;

    [NonSerialized]
    public static int Type028 = 28;

    [NonSerialized]
    public static int Type039 = 39;

    [NonSerialized]
    public static int hbp = 39;

    [NonSerialized]
    public static int Type040 = 40;

    [NonSerialized]
    public static int hbq = 40;

    [NonSerialized]
    public static int Type041 = 41;

    [NonSerialized]
    public static int hbr = 41;

    [NonSerialized]
    public static int Type042 = 42;

    [NonSerialized]
    public static int hbs = 42;

    [NonSerialized]
    public static int Type043 = 43;

    [NonSerialized]
    public static int hbt = 43;

    [NonSerialized]
    public static int Type044 = 44;

    [NonSerialized]
    public static int hbu = 44;

    [NonSerialized]
    public static int Type045 = 45;

    [NonSerialized]
    public static int hbv = 45;

    [NonSerialized]
    public static int Type046 = 46;

    [NonSerialized]
    public static int hbw = 46;

    [NonSerialized]
    public static int Type047 = 47;

    [NonSerialized]
    public static int hbx = 47;

    [NonSerialized]
    public static int Type048 = 48;

    [NonSerialized]
    public static int hby = 48;

    [NonSerialized]
    public static int Type049 = 49;

    [NonSerialized]
    public static int hbz = 49;

    [NonSerialized]
    public static int Type050 = 50;

    [NonSerialized]
    public static int hca = 50;

    [NonSerialized]
    public static int Type051 = 51;

    [NonSerialized]
    public static int hcb = 51;

    [NonSerialized]
    public static int Type052 = 52;

    [NonSerialized]
    public static int hcc = 52;

    [NonSerialized]
    public static int Type053 = 53;

    [NonSerialized]
    public static int hcd = 53;

    [NonSerialized]
    public static int Type054 = 54;

    [NonSerialized]
    public static int hce = 54;

    [NonSerialized]
    public static int Type055 = 55;

    [NonSerialized]
    public static int hcf = 55;

    [NonSerialized]
    public static int Type056 = 56;

    [NonSerialized]
    public static int hcg = 56;

    [NonSerialized]
    public static int Type057 = 57;

    [NonSerialized]
    public static int hch = 57;

    [NonSerialized]
    public static int Type058 = 58;

    [NonSerialized]
    public static int hci = 58;

    [NonSerialized]
    public static int Type059 = 59;

    [NonSerialized]
    public static int hcj = 59;

    [NonSerialized]
    public static int Type060 = 60;

    [NonSerialized]
    public static int hck = 60;

    [NonSerialized]
    public static int Type061 = 61;

    [NonSerialized]
    public static int hcl = 61;

    [NonSerialized]
    public static int Type062 = 62;

    [NonSerialized]
    public static int hcn = 62;

    [NonSerialized]
    public static int Type063 = 63;

    [NonSerialized]
    public static int hco = 63;

    [NonSerialized]
    public static int Type064 = 64;

    [NonSerialized]
    public static int hcp = 64;

    [NonSerialized]
    public static int Type065 = 65;

    [NonSerialized]
    public static int hcq = 65;

    [NonSerialized]
    public static int Type066 = 66;

    [NonSerialized]
    public static int hcr = 66;

    [NonSerialized]
    public static int Type067 = 67;

    [NonSerialized]
    public static int hcs = 67;

    [NonSerialized]
    public static int Type068 = 68;

    [NonSerialized]
    public static int hct = 68;

    [NonSerialized]
    public static int Type069 = 69;

    [NonSerialized]
    public static int hcu = 69;

    [NonSerialized]
    public static int Type070 = 70;

    [NonSerialized]
    public static int hcv = 70;

    [NonSerialized]
    public static int Type071 = 71;

    [NonSerialized]
    public static int hcw = 71;

    [NonSerialized]
    public static int Type072 = 72;

    [NonSerialized]
    public static int hcx = 72;

    [NonSerialized]
    public static int hcy = 73;

    [NonSerialized]
    public static int Type074 = 74;

    [NonSerialized]
    public static int hcz = 74;

    [NonSerialized]
    public static int hda = 75;

    [NonSerialized]
    public static int Type076 = 76;

    [NonSerialized]
    public static int hdb = 76;

    [NonSerialized]
    public static int Type077 = 77;

    [NonSerialized]
    public static int hdc = 77;

    [NonSerialized]
    public static int gzr = 85;

    [NonSerialized]
    public static int Type086 = 86;

    [NonSerialized]
    public static int hdq = 86;

    [NonSerialized]
    public static int Type087 = 87;

    [NonSerialized]
    public static int hdr = 87;

    [NonSerialized]
    public static int Type088 = 88;

    [NonSerialized]
    public static int hds = 88;

    [NonSerialized]
    public static int Type089 = 89;

    [NonSerialized]
    public static int hdt = 89;

    [NonSerialized]
    public static int Type090 = 90;

    [NonSerialized]
    public static int hdu = 90;

    [NonSerialized]
    public static int Type091 = 91;

    [NonSerialized]
    public static int hdv = 91;

    [NonSerialized]
    public static int Type092 = 92;

    [NonSerialized]
    public static int hdw = 92;

    [NonSerialized]
    public static int Type093 = 93;

    [NonSerialized]
    public static int hdx = 93;

    [NonSerialized]
    public static int Type094 = 94;

    [NonSerialized]
    public static int hdy = 94;

    [NonSerialized]
    public static int Type095 = 95;

    [NonSerialized]
    public static int hdz = 95;

    [NonSerialized]
    public static int Type096 = 96;

    [NonSerialized]
    public static int hea = 96;

    [NonSerialized]
    public static int Type097 = 97;

    [NonSerialized]
    public static int heb = 97;

    [NonSerialized]
    public static int Type098 = 98;

    [NonSerialized]
    public static int hec = 98;

    [NonSerialized]
    public static int Type099 = 99;

    [NonSerialized]
    public static int hed = 99;

    [NonSerialized]
    public static int Type100 = 100;

    [NonSerialized]
    public static int hee = 100;

    [NonSerialized]
    public static int Type101 = 101;

    [NonSerialized]
    public static int hef = 101;

    [NonSerialized]
    public static int Type102 = 102;

    [NonSerialized]
    public static int heg = 102;

    [NonSerialized]
    public static int Type103 = 103;

    [NonSerialized]
    public static int heh = 103;

    [NonSerialized]
    public static int Type104 = 104;

    [NonSerialized]
    public static int hei = 104;

    [NonSerialized]
    public static int Type105 = 105;

    [NonSerialized]
    public static int hej = 105;

    [NonSerialized]
    public static int Type106 = 106;

    [NonSerialized]
    public static int hek = 106;

    [NonSerialized]
    public static int Type107 = 107;

    [NonSerialized]
    public static int hel = 107;

    [NonSerialized]
    public static int Type108 = 108;

    [NonSerialized]
    public static int hem = 108;

    [NonSerialized]
    public static int Type109 = 109;

    [NonSerialized]
    public static int hen = 109;

    [NonSerialized]
    public static int Type110 = 110;

    [NonSerialized]
    public static int heo = 110;

    [NonSerialized]
    public static int Type111 = 111;

    [NonSerialized]
    public static int hep = 111;

    [NonSerialized]
    public static int Type112 = 112;

    [NonSerialized]
    public static int heq = 112;

    [NonSerialized]
    public static int Type113 = 113;

    [NonSerialized]
    public static int her = 113;

    [NonSerialized]
    public static int Type114 = 114;

    [NonSerialized]
    public static int hes = 114;

    [NonSerialized]
    public static int Type115 = 115;

    [NonSerialized]
    public static int het = 115;

    [NonSerialized]
    public static int Type116 = 116;

    [NonSerialized]
    public static int heu = 116;

    [NonSerialized]
    public static int Type117 = 117;

    [NonSerialized]
    public static int hev = 117;

    [NonSerialized]
    public static int Type118 = 118;

    [NonSerialized]
    public static int hew = 118;

    [NonSerialized]
    public static int Type119 = 119;

    [NonSerialized]
    public static int hex = 119;

    [NonSerialized]
    public static int Type120 = 120;

    [NonSerialized]
    public static int hey = 120;

    [NonSerialized]
    public static int Type121 = 121;

    [NonSerialized]
    public static int hez = 121;

    [NonSerialized]
    public static int Type122 = 122;

    [NonSerialized]
    public static int hfa = 122;

    [NonSerialized]
    public static int Type123 = 123;

    [NonSerialized]
    public static int hfb = 123;

    [NonSerialized]
    public static int Type124 = 124;

    [NonSerialized]
    public static int hfc = 124;

    [NonSerialized]
    public static int Type125 = 125;

    [NonSerialized]
    public static int hfd = 125;

    [NonSerialized]
    public static int Type126 = 126;

    [NonSerialized]
    public static int hfe = 126;

    [NonSerialized]
    public static int NPC_371_ENTITY_INDEX = 127;

    [NonSerialized]
    public static int Type127 = 127;

    [NonSerialized]
    public static int NPC_372_ENTITY_INDEX = 128;

    [NonSerialized]
    public static int Type128 = 128;

    [NonSerialized]
    public static int NPC_373_ENTITY_INDEX = 129;

    [NonSerialized]
    public static int Type129 = 129;

    [NonSerialized]
    public static int NPC_374_ENTITY_INDEX = 130;

    [NonSerialized]
    public static int Type130 = 130;

    [NonSerialized]
    public static int NPC_375_ENTITY_INDEX = 131;

    [NonSerialized]
    public static int Type131 = 131;

    [NonSerialized]
    public static int NPC_376_ENTITY_INDEX = 132;

    [NonSerialized]
    public static int Type132 = 132;

    [NonSerialized]
    public static int Type133 = 133;

    [NonSerialized]
    public static int Type134 = 134;

    [NonSerialized]
    public static int Type135 = 135;

    [NonSerialized]
    public static int Type136 = 136;

    [NonSerialized]
    public static int hdd = 137;

    [NonSerialized]
    public static int hde = 138;

    [NonSerialized]
    public static int hdf = 139;

    [NonSerialized]
    public static int hdg = 140;

    [NonSerialized]
    public static int hdh = 141;

    [NonSerialized]
    public static int hdi = 142;

    [NonSerialized]
    public static int hdj = 143;

    [NonSerialized]
    public static int hdk = 144;

    [NonSerialized]
    public static int hdl = 145;

    [NonSerialized]
    public static int hdm = 146;

    [NonSerialized]
    public static int hdn = 147;

    [NonSerialized]
    public static int hdo = 148;

    [NonSerialized]
    public static int hdp = 149;

    [NonSerialized]
    public static int BLANK_COLLISION = 18;

    [NonSerialized]
    public static int BLINK = hek;

    [NonSerialized]
    public static int BOSS = hfb;

    [NonSerialized]
    public static int BarrierClass = 16;

    [NonSerialized]
    public static int BlockingClass = 16;

    [NonSerialized]
    public static int CATFINANCING = hds;

    [NonSerialized]
    public static int CM_HEROID = 12;

    [NonSerialized]
    public static int DashNpcClass = hdt;

    [NonSerialized]
    public static int ENEMY = 13;

    [NonSerialized]
    public static int ENHANCE_REMOTE_ID = 151;

    [NonSerialized]
    public static int ENTID_PLAYER = 12;

    [NonSerialized]
    public static int ENTITY_ID_EQUIPMENT = 21;

    [NonSerialized]
    public static int ENTITY_ID_GOOD_MONEY = 20;

    [NonSerialized]
    public static int ENTITY_TYPE_NPC = gzr;

    [NonSerialized]
    public static int ENTITY_TYPE_PLAYER = 12;

    [NonSerialized]
    public static int ENV_GAS = hbv;

    [NonSerialized]
    public static int EntityType_Fourite = hdr;

    [NonSerialized]
    public static int FLY = hew;

    [NonSerialized]
    public static int GHOST = hdx;

    [NonSerialized]
    public static int GOOD_TYPE_ID = 22;

    [NonSerialized]
    public static int GROUND_BLOCK_TAG_ID = 19;

    [NonSerialized]
    public static int GROUP_ENEMY = 1;

    [NonSerialized]
    public static int HOP = hdu;

    [NonSerialized]
    public static int ITEM_TYPE_ID = 23;

    [NonSerialized]
    public static int LEVEL_TRAP_TYPE_ID = 24;

    [NonSerialized]
    public static int MACHINE_BATTERY_A = hdl;

    [NonSerialized]
    public static int MACHINE_BATTERY_B = hdm;

    [NonSerialized]
    public static int MACHINE_BATTERY_C = hdn;

    [NonSerialized]
    public static int MONSTER_DARK_CAMP_CAPTAIN_ID = hfc;

    [NonSerialized]
    public static int NORMAL_1_CAN_INTERACT_ITEM_ATTACK_HIGH = 28;

    [NonSerialized]
    public static int NORMAL_1_CAN_INTERACT_ITEM_TYPE_BOSS = 27;

    [NonSerialized]
    public static int NORMAL_1_CAN_INTERACT_ITEM_TYPE_DEFAULT = 26;

    [NonSerialized]
    public static int NPC_FIRE_AREA = hbw;

    [NonSerialized]
    public static int NPC_FOX_CAMP_CAPTAIN_ID = hfd;

    [NonSerialized]
    public static int NoCollisionClass = 18;

    [NonSerialized]
    public static int NpcCategory = 1;

    [NonSerialized]
    public static int ObstacleClass = 17;

    [NonSerialized]
    public static int PLAYER = 12;

    [NonSerialized]
    public static int PLAYER_ENTITY_INDEX = 12;

    [NonSerialized]
    public static int PLAYER_RIDE_PLATFORM_ENTITY_INDEX = 25;

    [NonSerialized]
    public static int PLAYER_SIGN = 12;

    [NonSerialized]
    public static int PLAYER_TYPE_1 = 12;

    [NonSerialized]
    public static int PlayerCategory = 2;

    [NonSerialized]
    public static int PlayerType = 12;

    [NonSerialized]
    public static int PlayerTypeA = 12;

    [NonSerialized]
    public static int PlayerTypeB = 13;

    [NonSerialized]
    public static int ProtectedClass = hfe;

    [NonSerialized]
    public static int SIMPLE_REMOTE_ID = 150;

    [NonSerialized]
    public static int StatNpcClass = hea;

    [NonSerialized]
    public static int SwarmClassA = hew;

    [NonSerialized]
    public static int SwarmClassB = hex;

    [NonSerialized]
    public static int SwarmClassC = hey;

    [NonSerialized]
    public static int SwarmClassD = hez;

    [NonSerialized]
    public static int TEST_PLAYER = 14;

    [NonSerialized]
    public static int THROW_BATTERY_A = hdl;

    [NonSerialized]
    public static int THROW_BATTERY_B = hdm;

    [NonSerialized]
    public static int THROW_BATTERY_C = hdn;

    [NonSerialized]
    public static int THROW_GRENADE = hdj;

    [NonSerialized]
    public static int THROW_INDUCE = hdi;

    [NonSerialized]
    public static int THROW_MINE = hdk;

    [NonSerialized]
    public static int TRACK = hef;

    [NonSerialized]
    public static int TSCDOLL = hep;

    [NonSerialized]
    public static int TYPE_ID_MASK = 1023;

    [NonSerialized]
    public static int TypeMask = 1023;

    [NonSerialized]
    public static int VIP_CLASS_1 = heh;

    [NonSerialized]
    public static int VIP_CLASS_2 = hei;

    [NonSerialized]
    public static int VIP_CLASS_3 = hej;

    [NonSerialized]
    public static int WIDE_FIREAREA = hco;

    [NonSerialized]
    public static int WINGMAN_BASE = hcs;

    [NonSerialized]
    public static int _PlayerStateNormal = 0;

    [NonSerialized]
    public static int gzu = hdq;

    [NonSerialized]
    public static int gzv = 12;

    [NonSerialized]
    public static int gzw = 12;

    [NonSerialized]
    public static int gzy = 16;

    [NonSerialized]
    public static int hfq = 1023;

    // Hostile NPCs go after the players of both sides.
    [NonSerialized]
    public static int[] entityGroupPlayers = new int[] { ENTID_PLAYER, ENEMY, TEST_PLAYER };

    [NonSerialized]
    public static int[] entityGroupMonsters = new int[] { gzr, hdq, hdr, hds, hdt, hdu, hdv, hdw, hdx, hdy, hdz, hea, heb, hec, hed, hee, hef, heg, heh, hei, hej, hek, hel, hem, hen, heo, hep, heq, her, hes, het, heu, hev, hew, hex, hey, hez, hfa, hfb, hfc, hfd, hfe, NPC_371_ENTITY_INDEX, NPC_372_ENTITY_INDEX, NPC_373_ENTITY_INDEX, NPC_374_ENTITY_INDEX, NPC_375_ENTITY_INDEX, NPC_376_ENTITY_INDEX };

    [NonSerialized]
    public static int[] AllUnitTypes = new int[] { ENTID_PLAYER, ENEMY, TEST_PLAYER, gzr, hdq, hdr, hds, hdt, hdu, hdv, hdw, hdx, hdy, hdz, hea, heb, hec, hed, hee, hef, heg, heh, hei, hej, hek, hel, hem, hen, heo, hep, heq, her, hes, het, heu, hev, hew, hex, hey, hez, hfa, hfb, hfc, hfd, hfe, NPC_371_ENTITY_INDEX, NPC_372_ENTITY_INDEX, NPC_373_ENTITY_INDEX, NPC_374_ENTITY_INDEX, NPC_375_ENTITY_INDEX, NPC_376_ENTITY_INDEX };

    [NonSerialized]
    public static int[] ATTACK_LEFT_SIDE = entityGroupPlayers;

    [NonSerialized]
    public static int[] ATTACK_LIST_FROM_ENEMY_MONSTER = entityGroupMonsters;

    [NonSerialized]
    public static int[] ATTACK_LIST_FROM_MONSTER = entityGroupPlayers;

    [NonSerialized]
    public static int[] ATTACK_RIGHT_SIDE = entityGroupMonsters;

    [NonSerialized]
    public static int[] ATTACK_SELF_SIDE = AllUnitTypes;

    [NonSerialized]
    public static int[] ENEMYS = entityGroupPlayers;

    [NonSerialized]
    public static int[] ENEMY_DIR = entityGroupMonsters;

    [NonSerialized]
    public static int[] ENTITY_TYPES_PLAYER = entityGroupPlayers;

    [NonSerialized]
    public static int[] HERO_DIR = entityGroupPlayers;

    [NonSerialized]
    public static int[] LIFE_MAX_VALUE = entityGroupPlayers;

    [NonSerialized]
    public static int[] MONSTERS = entityGroupMonsters;

    [NonSerialized]
    public static int[] MONSTER_FORCE_TARGETS = entityGroupMonsters;

    [NonSerialized]
    public static int[] NPC_INTERACTIVE_TYPES = AllUnitTypes;

    [NonSerialized]
    public static int[] NPC_LEFT_TARGET = entityGroupPlayers;

    [NonSerialized]
    public static int[] NPC_RIGHT_TARGET = entityGroupMonsters;

    [NonSerialized]
    public static int[] NpcTargetTypes = entityGroupMonsters;

    [NonSerialized]
    public static int[] PLAYERS = entityGroupMonsters;

    [NonSerialized]
    public static int[] PLAYER_FORCE_TARGETS = entityGroupPlayers;

    [NonSerialized]
    public static int[] PLAYER_TYPES = entityGroupPlayers;

    [NonSerialized]
    public static int[] PlayerInteractiveTags = AllUnitTypes;

    [NonSerialized]
    public static int[] PlayerTags = AllUnitTypes;

    [NonSerialized]
    public static int[] PlayerTargetTypes = entityGroupMonsters;

    [NonSerialized]
    public static int[] PlayerUnitTypes = entityGroupPlayers;

    [NonSerialized]
    public static int[] _AI_PLAYER_TYPES = entityGroupPlayers;

    [NonSerialized]
    public static int[] _MORAY_ALL = entityGroupMonsters;

    [NonSerialized]
    public static int[] entityGroupNonSneakyMonsters = entityGroupMonsters;

    [NonSerialized]
    public static int[] hfr = entityGroupMonsters;

    [NonSerialized]
    public static int[] hfs = entityGroupPlayers;

    [NonSerialized]
    public static int[] hft = entityGroupMonsters;

    [NonSerialized]
    public static int[] hfx = AllUnitTypes;

    [NonSerialized]
    public static int[] hfy = entityGroupMonsters;

    [NonSerialized]
    public static int[] hfz = entityGroupPlayers;

    [NonSerialized]
    public static int[] hga = entityGroupPlayers;

    [NonSerialized]
    public static int[] hgb = entityGroupMonsters;

    // The classes a player attacks: its own side hits the monsters and the enemy player, the
    // enemy player's side hits the local players.
    public static int[] GetTargetTypes(bool isEnemySide)
    {
        if (isEnemySide)
        {
            return new int[] { ENTID_PLAYER, TEST_PLAYER };
        }
        int[] targets = new int[entityGroupMonsters.Length + 1];
        entityGroupMonsters.CopyTo(targets, 0);
        targets[entityGroupMonsters.Length] = ENEMY;
        return targets;
    }
}
