/*
 * Holds the menu code's shared constants in static fields and offers helpers that write text into
 * a TextMesh, pick a font from the current server index, turn a colour into hex and format a
 * remaining time. Text comes either from LocalizationGeneralLogicData by id or from the caller,
 * and is written only when it differs from what the TextMesh already shows. When a font change is
 * requested, a font-loader callable supplies the font, which is GetDefaultFont unless the caller
 * passes another. That font's material then replaces the renderer's, and the colour is applied to
 * the renderer's material last. The font getters and FormatRemainingTime read
 * GlobalVars.DefaultServerIndex or localized strings on each call, so their results follow
 * whatever those hold at that moment.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;
using Boo.Lang;
using CompilerGenerated;

/// <summary>
/// Static holder of shared menu colours, dialog resource paths, layout sizes and text ids, plus
/// text, font, colour and time helpers. Every field is static and marked NonSerialized, so none of
/// it is saved with an instance and any change made at runtime is seen by all callers.
/// </summary>
[Serializable]
public class CommonMenuUIData
{
    /// <summary>
    /// A plain mutable float with no initializer, so it starts at 0 each time the class is loaded.
    /// </summary>
    [NonSerialized]
    static public float SpareFloat;
    /// <summary>
    /// Colours built from 0..255 byte values are divided by 255.0f to get Unity's 0..1 channel
    /// range. For example, 104/255 is about 0.408, so ColorGrayMedium is an even mid grey with full
    /// alpha.
    /// </summary>
    [NonSerialized]
    static public Color ColorGrayMedium = new Color(104/255.0f, 104/255.0f, 104/255.0f, 1);
    [NonSerialized]
    static public Color ColorGrayLight = new Color(170/255.0f, 170/255.0f, 170/255.0f, 1);
    [NonSerialized]
    static public Color ColorWhite = new Color(255/255.0f, 255/255.0f, 255/255.0f, 1);
    [NonSerialized]
    static public Color ColorOrange = new Color(255/255.0f, 151/255.0f, 0/255.0f, 1);
    [NonSerialized]
    static public Color ColorVermilion = new Color(238/255.0f, 68/255.0f, 0/255.0f, 1);
    /// <summary>
    /// White with alpha 0. Applied through the text setters' _Color, it makes text fully
    /// transparent while keeping a white tint if alpha is later raised.
    /// </summary>
    [NonSerialized]
    static public Color ColorClear = new Color(255/255.0f, 255/255.0f, 255/255.0f, 0);
    [NonSerialized]
    static public Color ColorOrchid = new Color(223/255.0f, 98/255.0f, 198/255.0f, 1);
    [NonSerialized]
    static public Color ColorGrayDark = new Color(51/255.0f, 51/255.0f, 51/255.0f, 1);
    /// <summary>
    /// These colours are given directly as 0..1 floats rather than byte fractions. For example,
    /// 0.15 maps to about 38 of 255.
    /// </summary>
    [NonSerialized]
    static public Color ColorGrayDarkest = new Color(0.15f, 0.15f, 0.15f, 1);
    [NonSerialized]
    static public Color ColorSkyBlue = new Color(0.275f, 0.667f, 0.953f, 1);
    [NonSerialized]
    static public Color ColorIceBlue = new Color(0.8f, 0.9f, 1f, 1);
    [NonSerialized]
    static public Color ColorAmber = new Color(0.988f, 0.671f, 0.012f, 1);
    [NonSerialized]
    static public Color ColorPink = new Color(1f, 0.58f, 0.796f, 1);
    [NonSerialized]
    static public Color ColorBlush = new Color(1f, 0.9f, 0.95f, 1);
    [NonSerialized]
    static public Color ColorBlack = new Color(0/255.0f, 0/255.0f, 0/255.0f, 1);
    [NonSerialized]
    static public Color ColorPureWhite = new Color(255/255.0f, 255/255.0f, 255/255.0f, 1);
    [NonSerialized]
    static public Color ColorPalePink = new Color(252/255.0f, 212/255.0f, 222/255.0f, 1);
    [NonSerialized]
    static public Color ColorCrimson = new Color(1, 0.066f, 0.196f, 1);
    [NonSerialized]
    static public Color ColorRose = new Color(0.945f, 0.133f, 0.522f, 1);
    [NonSerialized]
    static public Color ColorMaroon = new Color(99/255.0f, 3/255.0f, 25/255.0f, 1);
    [NonSerialized]
    static public Color ColorTeal = new Color(52/255.0f, 166/255.0f, 179/255.0f, 1);
    /// <summary>
    /// Relative resource paths used to locate dialog and widget prefabs. A path must match the
    /// asset's location exactly, so renaming an asset folder means updating the string here.
    /// </summary>
    [NonSerialized]
    public static string ConnectionDialogPath = "MenusV2/General/ConnectionDialog";
    [NonSerialized]
    public static string ErrorDialogPath = "MenusV2/General/ErrorDialog";
    [NonSerialized]
    public static string FrameMarkPath = "Menus/Store/FrameMark";
    /// <summary>
    /// Shares the z of -0.01 used by every entry in ItemSlotPositions, so marks and slots sit at
    /// the same depth.
    /// </summary>
    [NonSerialized]
    public static Vector3 FrameMarkOffset = new Vector3(110, 70, -0.01f);
    [NonSerialized]
    public static string FreeCoinDialogPath = "Menus/Store/FreeCoinDialog";
    [NonSerialized]
    public static string ChargeDialogPath = "Menus/Store/ChargeDialog";
    [NonSerialized]
    public static string ChargeIapDialogPath = "Menus/Store/ChargeIAPDialog";
    [NonSerialized]
    public static string ChargeStaminaDialogPath = "Menus/MapV2/ChargeStaminaDialog";
    [NonSerialized]
    public static string DailyBonusDialogPath = "Menus/MapV2/DailyBonusDialog";
    [NonSerialized]
    public static string SetupDialogPath = "Menus/MapV2/SetupDialog";
    [NonSerialized]
    public static string LevelUpDialogPath = "Menus/MapV2/LevelUpDialog";
    [NonSerialized]
    public static string LoadingWheelPath = "MenusV2/General/LoadingWheel";
    [NonSerialized]
    public static string IapStatusTextPath = "Menus/Store/IAPStatusText";
    [NonSerialized]
    public static string HintBubblePath = "Menus/Store/HintBubble";
    /// <summary>
    /// Both start at 1 and can be reassigned at runtime. Because they are static, any change is
    /// seen by every reader for the rest of the session.
    /// </summary>
    [NonSerialized]
    public static int PrimaryIndex = 1;
    [NonSerialized]
    public static int SecondaryIndex = 1;

    /// <summary>
    /// Two more resource paths in the same Store folder as FrameMarkPath and HintBubblePath.
    /// </summary>
    [NonSerialized]
    public static string StarUpPath = "Menus/Store/StarUp";
    [NonSerialized]
    public static string StarDownPath = "Menus/Store/StarDown";

    /// <summary>
    /// Indexed in parallel with ItemSlotWidths. Both arrays have 10 entries, so an index must stay
    /// in 0..9 for both. Entries 0 and 1 are zero placeholders.
    /// </summary>
    [NonSerialized]
    public static Vector3[] ItemSlotPositions = new Vector3[] { new Vector3(0, 0, -0.01f), new Vector3(0, 0, -0.01f), new Vector3(165, -25, -0.01f), new Vector3(130, -25, -0.01f), new Vector3(100, -25, -0.01f), new Vector3(70, -25, -0.01f), new Vector3(40, -25, -0.01f), new Vector3(10, -25, -0.01f), new Vector3(0, -25, -0.01f), new Vector3(-19, -25, -0.01f) };
    /// <summary>
    /// Must keep the same length and order as ItemSlotPositions. Widths shrink from 75 to 53 as the
    /// index rises.
    /// </summary>
    [NonSerialized]
    public static float[] ItemSlotWidths = new float[] { 0, 0, 75, 70, 65, 60, 60, 60, 55, 53 };

    /// <summary>
    /// Equal to ColorClear: white with alpha 0.
    /// </summary>
    [NonSerialized]
    public static Color ColorFadeWhite = new Color(1, 1, 1, 0);



    /// <summary>
    /// Two separate fields that both start at 0.5. Changing one leaves the other unchanged.
    /// </summary>
    [NonSerialized]
    public static float HalfRatioA = 0.5f;
    [NonSerialized]
    public static float HalfRatioB = 0.5f;


    /// <summary>
    /// 9999 is the largest four-digit value.
    /// </summary>
    [NonSerialized]
    public static int MaxDisplayCount = 9999;

    /// <summary>
    /// Layout sizes and offsets in the same units as the positions above. Negative offsets point
    /// left or down from the anchor they are applied to.
    /// </summary>
    [NonSerialized]
    public static int PanelWidth = 300;
    [NonSerialized]
    public static int PanelOffsetLeft = -280;

    [NonSerialized]
    public static int PanelOffsetRight = 316;
    [NonSerialized]
    public static int PanelOffsetBottom = -312;

    [NonSerialized]
    public static int PanelHeight = 289;
    /// <summary>
    /// ButtonHeight (301) is larger than ButtonWidth (204), so buttons built from these values are
    /// taller than wide.
    /// </summary>
    [NonSerialized]
    public static int ButtonWidth = 204;
    [NonSerialized]
    public static int ButtonHeight = 301;
    [NonSerialized]
    public static int IconSize = 236;

    /// <summary>
    /// IconOffsetY and ListOffsetY share the value -140, and ListItemOffsetY matches HeaderOffsetY
    /// at -174. Each field is independent, so editing one does not move the others.
    /// </summary>
    [NonSerialized]
    public static int IconOffsetY = -140;
    [NonSerialized]
    public static int ListWidth = 480;
    [NonSerialized]
    public static int ListItemWidth = 203;
    [NonSerialized]
    public static int ListItemOffsetY = -174;
    [NonSerialized]
    public static int ListOffsetY = -140;

    /// <summary>
    /// Header fields copy the list fields' item width and offsets, but the header is wider: 568
    /// against 480.
    /// </summary>
    [NonSerialized]
    public static int HeaderWidth = 568;
    [NonSerialized]
    public static int HeaderItemWidth = 203;
    [NonSerialized]
    public static int HeaderOffsetY = -174;
    [NonSerialized]
    public static int HeaderStartY = -140;

    /// <summary>
    /// Tooltip size plus a footer offset. FooterOffsetY is negative like the other vertical
    /// offsets.
    /// </summary>
    [NonSerialized]
    public static int TooltipWidth = 512;
    [NonSerialized]
    public static int TooltipHeight = 267;
    [NonSerialized]
    public static int FooterOffsetY = -238;

    /// <summary>
    /// Each text id's value equals the number in its name. Changing a value without renaming the
    /// field breaks that match for readers who trust the name.
    /// </summary>
    [NonSerialized]
    public static int TextId10006 = 10006;
    [NonSerialized]
    public static int TextId10012 = 10012;
    [NonSerialized]
    public static int TextId10017 = 10017;
    [NonSerialized]
    public static int TextId10035 = 10035;

    [NonSerialized]
    public static int TextId10040 = 10040;
    [NonSerialized]
    public static int TextId10036 = 10036;
    [NonSerialized]
    public static int TextId10065 = 10065;
    /// <summary>
    /// Holds the same id as TextId10040. Changing one does not change the other.
    /// </summary>
    [NonSerialized]
    public static int TextId10040Alt = 10040;
    [NonSerialized]
    public static int TextId10070 = 10070;
    [NonSerialized]
    public static int TextId10674 = 10674;
    /// <summary>
    /// A uniform scale 20% larger than (1, 1, 1), applied equally on all three axes.
    /// </summary>
    [NonSerialized]
    public static Vector3 ScaleLarge = new Vector3(1.2f, 1.2f, 1.2f);

    /// <summary>
    /// Index1 through Index30 each hold the number in their name, so Index7 is 7.
    /// </summary>
    [NonSerialized]
    public static int Index1 = 1;
    [NonSerialized]
    public static int Index2 = 2;
    [NonSerialized]
    public static int Index3 = 3;
    [NonSerialized]
    public static int Index4 = 4;
    [NonSerialized]
    public static int Index5 = 5;
    [NonSerialized]
    public static int Index6 = 6;

    [NonSerialized]
    public static int Index7 = 7;
    [NonSerialized]
    public static int Index8 = 8;
    [NonSerialized]
    public static int Index9 = 9;
    [NonSerialized]
    public static int Index10 = 10;
    [NonSerialized]
    public static int Index11 = 11;
    [NonSerialized]
    public static int Index12 = 12;

    [NonSerialized]
    public static int Index13 = 13;
    [NonSerialized]
    public static int Index14 = 14;
    [NonSerialized]
    public static int Index15 = 15;
    [NonSerialized]
    public static int Index16 = 16;
    [NonSerialized]
    public static int Index17 = 17;
    [NonSerialized]
    public static int Index18 = 18;
    [NonSerialized]
    public static int Index19 = 19;
    /// <summary>
    /// As with the Index fields, each Code field holds the number in its name. These static
    /// initializers do not refer to each other, so the order in which they are declared has no
    /// effect on their values.
    /// </summary>
    [NonSerialized]
    public static int Code379 = 379;
    [NonSerialized]
    public static int Code380 = 380;
    [NonSerialized]
    public static int Code381 = 381;
    [NonSerialized]
    public static int Code382 = 382;
    [NonSerialized]
    public static int Code383 = 383;
    [NonSerialized]
    public static int Code384 = 384;

    [NonSerialized]
    public static int Index20 = 20;
    [NonSerialized]
    public static int Index21 = 21;
    [NonSerialized]
    public static int Index22 = 22;
    [NonSerialized]
    public static int Index23 = 23;
    [NonSerialized]
    public static int Index24 = 24;
    [NonSerialized]
    public static int Index25 = 25;
    [NonSerialized]
    public static int Index26 = 26;
    [NonSerialized]
    public static int Index27 = 27;
    [NonSerialized]
    public static int Index28 = 28;
    [NonSerialized]
    public static int Index29 = 29;
    [NonSerialized]
    public static int Index30 = 30;

    /// <summary>
    /// Code312 to Code324 form one unbroken run. Code316Alt holds 316 even though no field named
    /// Code316 is declared here.
    /// </summary>
    [NonSerialized]
    public static int Code312 = 312;
    [NonSerialized]
    public static int Code313 = 313;
    [NonSerialized]
    public static int Code314 = 314;
    [NonSerialized]
    public static int Code315 = 315;
    [NonSerialized]
    public static int Code316Alt = 316;
    [NonSerialized]
    public static int Code317 = 317;
    [NonSerialized]
    public static int Code318 = 318;
    [NonSerialized]
    public static int Code319 = 319;
    [NonSerialized]
    public static int Code320 = 320;
    [NonSerialized]
    public static int Code321 = 321;
    [NonSerialized]
    public static int Code322 = 322;
    [NonSerialized]
    public static int Code323 = 323;
    [NonSerialized]
    public static int Code324 = 324;

    [NonSerialized]
    public static int Code351 = 351;
    [NonSerialized]
    public static int Code352 = 352;
    [NonSerialized]
    public static int Code353 = 353;
    [NonSerialized]
    public static int Code354 = 354;
    [NonSerialized]
    public static int Code355 = 355;
    [NonSerialized]
    public static int Code356 = 356;
    [NonSerialized]
    public static int Code357 = 357;
    [NonSerialized]
    public static int Code358 = 358;
    [NonSerialized]
    public static int Code359 = 359;
    [NonSerialized]
    public static int Code360 = 360;
    [NonSerialized]
    public static int Code361 = 361;
    [NonSerialized]
    public static int Code362 = 362;
    [NonSerialized]
    public static int Code363 = 363;
    [NonSerialized]
    public static int Code364 = 364;
    [NonSerialized]
    public static int Code365 = 365;
    [NonSerialized]
    public static int Code366 = 366;
    [NonSerialized]
    public static int Code367 = 367;
    /// <summary>
    /// Code530 is declared between Code367 and Code368 but keeps its own value of 530. Declaration
    /// order does not renumber fields.
    /// </summary>
    [NonSerialized]
    public static int Code530 = 530;
    [NonSerialized]
    public static int Code368 = 368;
    [NonSerialized]
    public static int Code369 = 369;
    /// <summary>
    /// Holds the same value as Code1200Alt. The two fields are independent, so editing one leaves
    /// the other at 1200.
    /// </summary>
    [NonSerialized]
    public static int Code1200 = 1200;
    [NonSerialized]
    public static int Code370 = 370;
    [NonSerialized]
    public static int Code371 = 371;
    [NonSerialized]
    public static int Code372 = 372;
    [NonSerialized]
    public static int Code373 = 373;
    [NonSerialized]
    public static int Code374 = 374;
    [NonSerialized]
    public static int Code375 = 375;
    [NonSerialized]
    public static int Code376 = 376;
    [NonSerialized]
    public static int Code377 = 377;
    [NonSerialized]
    public static int Code378 = 378;
    [NonSerialized]
    public static int Code385 = 385;
    [NonSerialized]
    public static int Code386 = 386;

    /// <summary>
    /// Code630 to Code639 are declared ahead of Code610 to Code613, but each value follows its
    /// name, not its place in the list.
    /// </summary>
    [NonSerialized]
    public static int Code630 = 630;
    [NonSerialized]
    public static int Code631 = 631;
    [NonSerialized]
    public static int Code632 = 632;
    [NonSerialized]
    public static int Code633 = 633;
    [NonSerialized]
    public static int Code634 = 634;
    [NonSerialized]
    public static int Code635 = 635;
    [NonSerialized]
    public static int Code636 = 636;
    [NonSerialized]
    public static int Code637 = 637;
    [NonSerialized]
    public static int Code638 = 638;
    [NonSerialized]
    public static int Code639 = 639;

    [NonSerialized]
    public static int Code610 = 610;
    [NonSerialized]
    public static int Code611 = 611;
    [NonSerialized]
    public static int Code612 = 612;
    [NonSerialized]
    public static int Code613 = 613;
    [NonSerialized]
    public static int Code640 = 640;
    [NonSerialized]
    public static int Code641 = 641;
    [NonSerialized]
    public static int Code642 = 642;
    [NonSerialized]
    public static int Code643 = 643;
    [NonSerialized]
    public static int Code644 = 644;
    [NonSerialized]
    public static int Code645 = 645;
    [NonSerialized]
    public static int Code646 = 646;
    [NonSerialized]
    public static int Code647 = 647;
    [NonSerialized]
    public static int Code648 = 648;
    [NonSerialized]
    public static int Code649 = 649;
    [NonSerialized]
    public static int Code650 = 650;

    [NonSerialized]
    public static int Code651 = 651;
    [NonSerialized]
    public static int Code652 = 652;
    [NonSerialized]
    public static int Code653 = 653;
    [NonSerialized]
    public static int Code654 = 654;
    [NonSerialized]
    public static int Code655 = 655;
    [NonSerialized]
    public static int Code656 = 656;

    [NonSerialized]
    public static int Code660 = 660;
    [NonSerialized]
    public static int Code661 = 661;
    [NonSerialized]
    public static int Code662 = 662;
    [NonSerialized]
    public static int Code663 = 663;
    [NonSerialized]
    public static int Code664 = 664;
    [NonSerialized]
    public static int Code665 = 665;
    [NonSerialized]
    public static int Code666 = 666;
    [NonSerialized]
    public static int Code667 = 667;
    [NonSerialized]
    public static int Code668 = 668;
    [NonSerialized]
    public static int Code669 = 669;
    [NonSerialized]
    public static int Code670 = 670;
    [NonSerialized]
    public static int Code671 = 671;
    [NonSerialized]
    public static int Code672 = 672;
    [NonSerialized]
    public static int Code673 = 673;
    [NonSerialized]
    public static int Code674 = 674;
    [NonSerialized]
    public static int Code675 = 675;
    [NonSerialized]
    public static int Code676 = 676;
    [NonSerialized]
    public static int Code677 = 677;
    [NonSerialized]
    public static int Code678 = 678;
    [NonSerialized]
    public static int Code679 = 679;
    [NonSerialized]
    public static int Code680 = 680;
    [NonSerialized]
    public static int Code681 = 681;
    [NonSerialized]
    public static int Code682 = 682;
    [NonSerialized]
    public static int Code683 = 683;

    /// <summary>
    /// Codes 799 to 1015 are sparse values rather than a consecutive run.
    /// </summary>
    [NonSerialized]
    public static int Code799 = 799;
    [NonSerialized]
    public static int Code800 = 800;
    [NonSerialized]
    public static int Code900 = 900;
    [NonSerialized]
    public static int Code1000 = 1000;
    [NonSerialized]
    public static int Code1010 = 1010;
    [NonSerialized]
    public static int Code1015 = 1015;

    /// <summary>
    /// Code1100 through Code1153 form one consecutive run of ids, split into groups only by blank
    /// lines.
    /// </summary>
    [NonSerialized]
    public static int Code1100 = 1100;
    [NonSerialized]
    public static int Code1101 = 1101;
    [NonSerialized]
    public static int Code1102 = 1102;
    [NonSerialized]
    public static int Code1103 = 1103;
    [NonSerialized]
    public static int Code1104 = 1104;
    [NonSerialized]
    public static int Code1105 = 1105;
    [NonSerialized]
    public static int Code1106 = 1106;
    [NonSerialized]
    public static int Code1107 = 1107;
    [NonSerialized]
    public static int Code1108 = 1108;
    [NonSerialized]
    public static int Code1109 = 1109;
    [NonSerialized]
    public static int Code1110 = 1110;
    [NonSerialized]
    public static int Code1111 = 1111;
    [NonSerialized]
    public static int Code1112 = 1112;
    [NonSerialized]
    public static int Code1113 = 1113;
    [NonSerialized]
    public static int Code1114 = 1114;
    [NonSerialized]
    public static int Code1115 = 1115;
    [NonSerialized]
    public static int Code1116 = 1116;
    [NonSerialized]
    public static int Code1117 = 1117;
    [NonSerialized]
    public static int Code1118 = 1118;
    [NonSerialized]
    public static int Code1119 = 1119;
    [NonSerialized]
    public static int Code1120 = 1120;
    [NonSerialized]
    public static int Code1121 = 1121;
    [NonSerialized]
    public static int Code1122 = 1122;
    [NonSerialized]
    public static int Code1123 = 1123;

    [NonSerialized]
    public static int Code1124 = 1124;
    [NonSerialized]
    public static int Code1125 = 1125;
    [NonSerialized]
    public static int Code1126 = 1126;
    [NonSerialized]
    public static int Code1127 = 1127;
    [NonSerialized]
    public static int Code1128 = 1128;
    [NonSerialized]
    public static int Code1129 = 1129;
    [NonSerialized]
    public static int Code1130 = 1130;
    [NonSerialized]
    public static int Code1131 = 1131;
    [NonSerialized]
    public static int Code1132 = 1132;
    [NonSerialized]
    public static int Code1133 = 1133;
    [NonSerialized]
    public static int Code1134 = 1134;
    [NonSerialized]
    public static int Code1135 = 1135;
    [NonSerialized]
    public static int Code1136 = 1136;
    [NonSerialized]
    public static int Code1137 = 1137;
    [NonSerialized]
    public static int Code1138 = 1138;
    [NonSerialized]
    public static int Code1139 = 1139;
    [NonSerialized]
    public static int Code1140 = 1140;
    [NonSerialized]
    public static int Code1141 = 1141;
    [NonSerialized]
    public static int Code1142 = 1142;
    [NonSerialized]
    public static int Code1143 = 1143;
    [NonSerialized]
    public static int Code1144 = 1144;
    [NonSerialized]
    public static int Code1145 = 1145;

    [NonSerialized]
    public static int Code1146 = 1146;
    [NonSerialized]
    public static int Code1147 = 1147;
    [NonSerialized]
    public static int Code1148 = 1148;
    [NonSerialized]
    public static int Code1149 = 1149;
    [NonSerialized]
    public static int Code1150 = 1150;
    [NonSerialized]
    public static int Code1151 = 1151;
    [NonSerialized]
    public static int Code1152 = 1152;
    [NonSerialized]
    public static int Code1153 = 1153;

    /// <summary>
    /// Shares the value 1200 with Code1200 but is a separate field.
    /// </summary>
    [NonSerialized]
    public static int Code1200Alt = 1200;

    [NonSerialized]
    public static int Code1201 = 1201;
    [NonSerialized]
    public static int Code1202 = 1202;
    [NonSerialized]
    public static int Code1203 = 1203;
    [NonSerialized]
    public static int Code1204 = 1204;

    /// <summary>
    /// Code1300 through Code1314 form a consecutive run of fifteen ids.
    /// </summary>
    [NonSerialized]
    public static int Code1300 = 1300;
    [NonSerialized]
    public static int Code1301 = 1301;
    [NonSerialized]
    public static int Code1302 = 1302;
    [NonSerialized]
    public static int Code1303 = 1303;
    [NonSerialized]
    public static int Code1304 = 1304;
    [NonSerialized]
    public static int Code1305 = 1305;
    [NonSerialized]
    public static int Code1306 = 1306;
    [NonSerialized]
    public static int Code1307 = 1307;
    [NonSerialized]
    public static int Code1308 = 1308;
    [NonSerialized]
    public static int Code1309 = 1309;
    [NonSerialized]
    public static int Code1310 = 1310;
    [NonSerialized]
    public static int Code1311 = 1311;
    [NonSerialized]
    public static int Code1312 = 1312;
    [NonSerialized]
    public static int Code1313 = 1313;
    [NonSerialized]
    public static int Code1314 = 1314;

    /// <summary>
    /// Ids of the day, hour and minute strings used by FormatRemainingTime. Each localized string
    /// is expected to contain the "#1" placeholder for the number.
    /// </summary>
    [NonSerialized]
    public static int TextIdDays = 10133;
    [NonSerialized]
    public static int TextIdHours = 10134;
    [NonSerialized]
    public static int TextIdMinutes = 10135;
    /// <summary>
    /// Sits beside the time-text ids but is not read by FormatRemainingTime.
    /// </summary>
    [NonSerialized]
    public static int Code10835 = 10835;

    /// <summary>
    /// Sets localized text using the default region font loader.
    /// </summary>
    public static void SetTextById(Transform r, int tid, Color color, bool changeFont)
    {
        // Passing null makes SetTextByIdWithFont substitute GetDefaultFont as the font loader.
        SetTextByIdWithFont(r, tid, color, changeFont, null);
    }

    /// <summary>
    /// Writes localized text for id tid into r's TextMesh. The font is reloaded from func (default
    /// GetDefaultFont) only when changeFont is set and the text actually changed. A null r is
    /// ignored, but r must have a TextMesh and a renderer.
    /// </summary>
    public static void SetTextByIdWithFont(Transform r, int tid, Color color, bool changeFont, ICallable func)
    {
        // The fallback loader is created before the null check on r, so it is built even when the
        // call then returns early.
        if (object.ReferenceEquals(func, null)) func = new FontLoaderCallback(CommonMenuUIData.GetDefaultFont);
        if (r == null)
            return;

        // GetComponent by string name, cast with as, gives null when the component is missing. The
        // next line then throws, which is why the summary requires a TextMesh.
        TextMesh t = r.GetComponent("TextMesh") as TextMesh;
        // The lookup runs once for the comparison and again for the assignment. Skipping the
        // update when the text is unchanged avoids a font reload and material swap on every call.
        if (!t.text.Equals(LocalizationGeneralLogicData.GetText(tid)))
        {
            t.text = LocalizationGeneralLogicData.GetText(tid);

            if (changeFont)
            {
                // Call is made with an empty argument array. Any result that is not a Font becomes
                // null through as, and reading font.material on the next line would then throw.
                t.font = func.Call(new object[0]) as Font;
                // The renderer must use the font's own material so glyphs come from the new font
                // atlas. This also replaces any earlier material, so the colour below is set after
                // it.
                r.renderer.material = t.font.material;
            }
        }

        // Colour is applied on every call, even when the text is unchanged, so callers can
        // recolour without changing the text.
        r.renderer.material.SetColor("_Color", color);
    }

    /// <summary>
    /// Passing null here also means the default font loader is used.
    /// </summary>
    public static void SetTextWithFont(Transform r, string mNString, Color color, bool changeFont)
    {
        SetTextWithFontLoader(r, mNString, color, changeFont, null);
    }

    /// <summary>
    /// Same as SetTextByIdWithFont, but with a literal string. A null func falls back to
    /// GetDefaultFont.
    /// </summary>
    public static void SetTextWithFontLoader(Transform r, string mNString, Color color, bool changeFont, ICallable func)
    {
        // Same null-loader fallback as SetTextByIdWithFont. A caller may pass GetDefaultFontLarge,
        // wrapped as a callable, to get the large variant.
        if (object.ReferenceEquals(func, null)) func = new FontLoaderCallback(CommonMenuUIData.GetDefaultFont);
        if (r == null)
            return;

        TextMesh t = r.GetComponent("TextMesh") as TextMesh;
        // The comparison is ordinal string equality, so text differing only in case or whitespace
        // still counts as a change and can trigger a font reload.
        if (!t.text.Equals(mNString))
        {
            t.text = mNString;

            if (changeFont)
            {
                // The font is swapped only inside the text-changed branch. A call with the same
                // text and changeFont set keeps the current font.
                t.font = func.Call(new object[0]) as Font;
                r.renderer.material = t.font.material;
            }
        }

        // Reading renderer.material in Unity gives this renderer its own material instance, so the
        // tint does not spread to other text that shares the font's material.
        r.renderer.material.SetColor("_Color", color);
    }

    public static void SetText(Transform r, string mNString)
    {
        // Uses Color.white, so the text shows the font's own glyph colours untinted.
        SetTextColored(r, mNString, Color.white);
    }


    /// <summary>
    /// Sets literal text and colour without touching the font. richText is enabled on every call,
    /// so markup in mNString is interpreted.
    /// </summary>
    public static void SetTextColored(Transform r, string mNString, Color color)
    {
        if (r == null)
            return;

        // Unlike the font-changing setters, this one never touches font or material, so a font set
        // earlier stays in place.
        TextMesh t = r.GetComponent("TextMesh") as TextMesh;
        if (!t.text.Equals(mNString))
            t.text = mNString;
        // Set outside the comparison, so rich text is switched on even when the text was already
        // equal.
        t.richText = true;

        // The colour is set even when the text was unchanged, so this can be used to recolour
        // alone.
        r.renderer.material.SetColor("_Color", color);
    }

    /// <summary>
    /// Picks the normal font by GlobalVars.DefaultServerIndex. Any index outside the listed ones
    /// throws rather than returning null, so callers never get a missing font silently.
    /// </summary>
    public static Font GetDefaultFont()
    {
        Font f = null;
        // The index is read on every call, so a change to DefaultServerIndex affects the next font
        // load without any cache reset here.
        int platform = GlobalVars.DefaultServerIndex;
        if (platform==GlobalVars.ChannelIndexDefault){
            // Each branch loads one font asset by path. If the asset at that path is not a Font,
            // as returns null and that null is what the method returns.
            f = AssetBundleDataV2.LoadAsset("FontsV2/Helvetica") as Font;
        }else if (platform==GlobalVars.ChannelIndex1||platform==GlobalVars.ChannelIndex4||platform==GlobalVars.ChannelIndex2){
            f = AssetBundleDataV2.LoadAsset("FontsV2/msyhbd-Bold") as Font;
        }else if (platform==GlobalVars.ChannelIndex3){
            f = AssetBundleDataV2.LoadAsset("FontsV2/Korea-Gallenex") as Font;
        }else{
            // Stops here so an unhandled index is not left with null font text.
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        // Reached only after one of the three branches has run, because the else branch throws.
        return f;
    }

    /// <summary>
    /// Large font variant. The aod index shares the same large font as ChannelIndex1, 2 and 4 here,
    /// unlike in GetDefaultFont.
    /// </summary>
    public static Font GetDefaultFontLarge()
    {
        Font f = null;
        int platform = GlobalVars.DefaultServerIndex;
        // Four indices share one large font here, while GetDefaultFont gives ChannelIndexDefault
        // its own font.
        if (platform==GlobalVars.ChannelIndexDefault||platform==GlobalVars.ChannelIndex1||platform==GlobalVars.ChannelIndex4||platform==GlobalVars.ChannelIndex2){
            f = AssetBundleDataV2.LoadAsset("FontsV2/msyhbd-Bold_60px") as Font;
        }else if (platform==GlobalVars.ChannelIndex3){
            f = AssetBundleDataV2.LoadAsset("FontsV2/Korea-Gallenex_60px") as Font;
        }else{
            // The same exception as GetDefaultFont, so an unknown index fails in both getters the
            // same way.
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        }
        return f;
    }
    /// <summary>
    /// Returns six lowercase hex digits, RRGGBB, with no '#' and no alpha. Channels are floored,
    /// not rounded, so 0.5 becomes 127 ("7f"), and 1.0 becomes 255 ("ff").
    /// </summary>
    public static string ColorToHex(Color color)
    {
        // The fixed six-digit length holds only for channels in 0..1. For example,
        // ColorGrayDarkest's 0.15 becomes 38, "26", giving "262626".
        var red = Mathf.FloorToInt(color.r * 255).ToString("x2");
        var green = Mathf.FloorToInt(color.g * 255).ToString("x2");
        var blue = Mathf.FloorToInt(color.b * 255).ToString("x2");
        // Alpha is dropped, so ColorClear and ColorWhite both give "ffffff".
        string rgb = red + green + blue;
        return rgb;
    }

    public static string FormatRemainingTime(TimeSpan span)
    {
        // Stays null unless one of the three branches below assigns it.
        string timeString = null;
        // One minute is added so partial minutes round up: 59 seconds shows as 1 minute, and
        // 23h59m30s becomes 1 day. Only the largest nonzero unit is shown.
        span = span.Add(TimeSpan.FromMinutes(1));
        // "#1" is the placeholder in the localized strings. Each match is replaced by the number.
        Regex regex = new Regex("#1");
        // The Days, Hours and Minutes used here are components of the span, not totals. For 5h30m
        // plus the added minute, Hours is 5 and the 31 minutes are not shown, giving the hours
        // string with 5.
        if (span.Days > 0)
        {
            timeString = LocalizationGeneralLogicData.GetText(TextIdDays);
            // If the localized string has no "#1", it is returned unchanged without a number.
            // Every "#1" in it is replaced, not just the first.
            if (regex.IsMatch(timeString))
                timeString = regex.Replace(timeString, ""+span.Days);
        }
        else if (span.Hours > 0)
        {
            // Reached only when Days is 0, so Hours is in 1..23 here. For example, 0:59:30 becomes
            // 1:00:30 and shows 1 hour.
            timeString = LocalizationGeneralLogicData.GetText(TextIdHours);
            if (regex.IsMatch(timeString))
                timeString = regex.Replace(timeString, ""+span.Hours);
        }
        else if (span.Minutes > 0)
        {
            // Reached only when Days and Hours are both 0, so Minutes is in 1..59. For example,
            // 0:00:59 becomes 0:01:59 and shows 1 minute.
            timeString = LocalizationGeneralLogicData.GetText(TextIdMinutes);
            if (regex.IsMatch(timeString))
                timeString = regex.Replace(timeString, ""+span.Minutes);
        }
        // Returns null when the padded span has no days, hours or minutes. With the added minute
        // this happens only for negative spans. Callers passing an expired time get null.
        return timeString;
    }
}
