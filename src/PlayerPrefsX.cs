/*
 * Static helpers save and load GameInfo values in PlayerPrefs as separator-joined strings. Game
 * data lives under "GameData" with '|' between fields, and each pack string is stored alone under
 * PackInfo1 to PackInfo4. Every getter leaves GameInfo unchanged when its key is absent, because
 * GetStringArray then returns an empty array.
 */
using UnityEngine;
using System;

public class PlayerPrefsX : MonoBehaviour 
{
 public static void GetGameData() // GameInfodata의 저장된게임 데이터를 읽어온다.
 {
     string[] gameInfo;
     gameInfo = PlayerPrefsX.GetStringArray("GameData",'|');
     
     // At least four fields must be present, and int.Parse throws on non-numeric text. With only
     // four fields, maxLevel is read from field 3. For example, "Ann|120|7|2" gives maxPackage 2
     // and maxLevel 2.
     if(gameInfo.Length != 0)
     {
	   GameInfo.playerName=gameInfo[0];
	   GameInfo.totalScore=int.Parse(gameInfo[1]);
	   GameInfo.totalStar=int.Parse(gameInfo[2]);
	   GameInfo.maxPackage=int.Parse(gameInfo[3]);
	   GameInfo.maxLevel=int.Parse(gameInfo.Length > 4 ? gameInfo[4] : gameInfo[3]);
     }      
 }
 
 public static void SetGameData()// 저된게임 데이터를 저장한다.
 {
	// The field order must match GetGameData. A '|' inside playerName would split into an extra
	// field on load and shift the numbers after it.
	string[] gameInfo=new string[5];
	
	gameInfo[0]=GameInfo.playerName;
	gameInfo[1]=GameInfo.totalScore.ToString();
	gameInfo[2]=GameInfo.totalStar.ToString();
	gameInfo[3]=GameInfo.maxPackage.ToString();
	gameInfo[4]=GameInfo.maxLevel.ToString();
	PlayerPrefsX.SetStringArray("GameData",gameInfo,'|');
 }
 
 public static void GetPackData1() // GameInfodata의 저장된게임 데이터를 읽어온다.
 {
     string[] packInfo;
     packInfo = PlayerPrefsX.GetStringArray("PackInfo1",'|');
     
     if(packInfo.Length != 0)
     {
	   // Only the first element is kept, so a '|' inside the stored pack string would cut it short
	   // on load.
	   GameInfo.packInfo1=packInfo[0];	   
     }      
 }
 
 public static void SetPackData1()// 저된게임 데이터를 저장한다.
 {
	string[] packInfo=new string[1];
	
	packInfo[0]=GameInfo.packInfo1;
	PlayerPrefsX.SetStringArray("PackInfo1",packInfo,'|');
 }
 
 public static void GetPackData2() // GameInfodata의 저장된게임 데이터를 읽어온다.
 {
     string[] packInfo;
     packInfo = PlayerPrefsX.GetStringArray("PackInfo2",'|');
     
     if(packInfo.Length != 0)
     {
	   GameInfo.packInfo2=packInfo[0];	   
     }      
 }
 
  public static void SetPackData2()// 저된게임 데이터를 저장한다.
 {
	string[] packInfo=new string[1];
	
	packInfo[0]=GameInfo.packInfo2;
	PlayerPrefsX.SetStringArray("PackInfo2",packInfo,'|');
 }
 
 public static void GetPackData3() // GameInfodata의 저장된게임 데이터를 읽어온다.
 {
     string[] packInfo;
     packInfo = PlayerPrefsX.GetStringArray("PackInfo3",'|');
     
     if(packInfo.Length != 0)
     {
	   GameInfo.packInfo3=packInfo[0];	   
     }      
 }
 
  public static void SetPackData4()// 저된게임 데이터를 저장한다.
 {
	string[] packInfo=new string[1];
	
	packInfo[0]=GameInfo.packInfo4;
	PlayerPrefsX.SetStringArray("PackInfo4",packInfo,'|');
 }
 
 public static void GetPackData4() // GameInfodata의 저장된게임 데이터를 읽어온다.
 {
     string[] packInfo;
     packInfo = PlayerPrefsX.GetStringArray("PackInfo4",'|');
     
     if(packInfo.Length != 0)
     {
	   GameInfo.packInfo4=packInfo[0];	   
     }      
 }
 
  public static void SetPackData3()// 저된게임 데이터를 저장한다.
 {
	string[] packInfo=new string[1];
	
	packInfo[0]=GameInfo.packInfo3;
	PlayerPrefsX.SetStringArray("PackInfo3",packInfo,'|');
 }
 
 // Common
 public static void ClearAllData()
 {
  // Removes every PlayerPrefs key, not only the keys used here.
  PlayerPrefs.DeleteAll();
 }
 
 public static void ClearKeyData(string str)
 {
  PlayerPrefs.DeleteKey(str);
 }
 
 /// <summary>
 /// A missing key yields an empty array. A key holding an empty string yields one empty element,
 /// because Split always returns at least one entry.
 /// </summary>
 public static string[] GetStringArray(string key, char separator)
 {
  if(PlayerPrefs.HasKey(key))
      return (PlayerPrefs.GetString(key)).Split(separator) ;
     
     return new string[0];
 }
 /// <summary>
 /// Newline-separated counterpart of the overload above.
 /// </summary>
 public static string[] GetStringArray(string key)
 {
  if(PlayerPrefs.HasKey(key))
      return (PlayerPrefs.GetString(key)).Split('\n') ;
     
     return new string[0];
 }
 
 /// <summary>
 /// Delegates with '\n' as the separator and passes its success result through.
 /// </summary>
 public static bool SetStringArray(string key, string[] stringArray)
 {
  if(SetStringArray(key, stringArray, '\n') == false)
     return false;
  
  return true;
 }
 
 public static bool SetStringArray(string key, string[] stringArray, char separator)
 {
  try{
   // Any exception thrown while joining or storing becomes a false return instead of propagating.
   PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
  }catch(Exception){
   return false;
  }
  return true;
 }
}
