/*
 * Holds game-wide state in static fields that other scripts read and write directly, with no
 * instance needed: flow flags such as pause, shooting and mute, the current game state, level and
 * package progress, scores and stars, and pack unlock flags. Nested serializable classes wrap the
 * player data and the four pack strings, ScreenType and CommonAudios hold integer constants, and
 * GameStates lists the flow stages.
 */
using System;
using UnityEngine;

public class GameInfo : MonoBehaviour
{
  public static bool isTest = false;
  public static bool canShoot = false;
  public static string dataPath;
  public static bool isPause = false;
  public static int lineCount;
  public static int ballCount;
  public static bool canCombine = true;
  public static bool canMakeBubble = true;
  public static int canShootCount = 0;
  public static int shootCount = 0;
  public static bool deadCheck = true;
  public static bool mute = false;
  public static int bestShoot = 0;
  public static bool isMenu = false;
  public static bool gameCenter = false;
  public static bool isMore;
  public static int buyStar;
  public static bool didBuy = false;
  public static bool canMakePayments = false;
  public static bool missionComplete = false;
  public static bool isNext = false;
  public static bool fromLevelList = false;
  /// <summary>
  /// Starts in menu; HeavyBallControl plays its collision sounds only while this equals play.
  /// </summary>
  public static GameInfo.GameStates gameState = GameInfo.GameStates.menu;
  public static int playLevel;
  public static int playMaxLevel;
  public static int lastLevel;
  public static int currentPackage = 0;
  public static int playScore = 0;
  public static int currentStar = 0;
  public static int currentTime = 0;
  public static int currentTotalScore = 0;
  public static int bestScore = 0;
  public static int bestStarCnt = 0;
  public static int oldBestScore = 0;
  public static int oldBestStarCnt = 0;
  public static int totalScore = 0;
  public static int totalStar = 0;
  public static int maxPackage = 0;
  public static int maxLevel;
  public static bool openPack1 = false;
  public static bool openPack2 = false;
  public static bool openPack3 = false;
  public static bool openPack4 = false;
  public static int savePackInfo = -1;
  public static float waitTime = 3f;
  public static bool showAd = true;
  public static bool showCongraturation = true;
  public static string playerName = "ALEX RIVERS";
  /// <summary>
  /// Starts at -1, which matches no ScreenType constant, so IntroControl's switches leave their
  /// scene index unchanged until this is set to a value from 0 to 7.
  /// </summary>
  public static int screenType = -1;
  /// <summary>
  /// GameData carries the same fields as the static playerName, totalScore, totalStar, maxPackage
  /// and maxLevel, and each PackData class wraps one pack string; all are marked Serializable so
  /// they can be written out as plain objects.
  /// </summary>
  public static GameInfo.GameData _data;
  public static string packInfo1;
  public static GameInfo.PackData1 _pack1;
  public static string packInfo2;
  public static GameInfo.PackData2 _pack2;
  public static string packInfo3;
  public static GameInfo.PackData3 _pack3;
  public static string packInfo4;
  public static GameInfo.PackData4 _pack4;

  [Serializable]
  public class GameData
  {
    public string playerName;
    public int totalScore;
    public int totalStar;
    public int maxPackage;
    public int maxLevel;
  }

  [Serializable]
  public class PackData1
  {
    public string packInfo1;
  }

  [Serializable]
  public class PackData2
  {
    public string packInfo2;
  }

  [Serializable]
  public class PackData3
  {
    public string packInfo3;
  }

  [Serializable]
  public class PackData4
  {
    public string packInfo4;
  }

  /// <summary>
  /// Screen sizes that ScreenResolution recognises, in the order it lists them.
  /// </summary>
  public static class ScreenType
  {
    /// <summary>
    /// IntroControl maps these to scenes: 0 and 1 load scene 1, 2 loads scene 2, 3, 6 and 7 load
    /// scene 3, and 4 and 5 load scene 4.
    /// </summary>
    public const int size_480x320 = 0;
    public const int size_960x640 = 1;
    public const int size_800x480 = 2;
    public const int size_854x480 = 3;
    public const int size_1280x720 = 4;
    public const int size_960x540 = 5;
    public const int size_1024x600 = 6;
    public const int size_1280x768 = 7;
  }

  /// <summary>
  /// Indices into AudioControl's common clips; menu is the click every menu plays.
  /// </summary>
  public static class CommonAudios
  {
    public const int menu = 0;
  }

  public enum GameStates
  {
    menu,
    help,
    ready,
    start,
    play,
    pause,
    finish,
    complete,
  }
}
