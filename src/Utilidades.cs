/*
 * Shared constants: store and more-games links, the save file name and key prefix, the first
 * unlocked level, game IDs, level start time, default vertical gravity, starting coins, hint cost
 * and coin packs.
 */
using UnityEngine;

public class Utilidades 
{
	public const string googleURL = "https://play.google.com/store/apps/details?id=com.example.snakegame";
	public const string appleURL = "https://itunes.apple.com/us/app/example-game/id0000000000";
	public const string googleMoreGamesUrl = "https://play.google.com/store/apps/developer?id=ExampleStudio";
	public const string appleMoreGamesUrl = "https://itunes.apple.com/us/developer/example-studio/id0000000000";
	public const string dataFileName = "savedData.txt";
	public const string prefix = "snek_";
	public const int initialUnlockLevel = 1;
	
	public const string appleGameID = "YOUR_APPLE_GAME_ID";
	public const string androidGameID = "YOUR_ANDROID_GAME_ID";
	public const float startLevelTime = .66f;
	public const float defaultGravityY = -12.81f;
	/// <summary>
	/// A new player starting with 50 coins can afford two hints at 25 each.
	/// </summary>
	public const int defaultCoins = 50;
	public const int hintPrice = 25;
	/// <summary>
	/// Each coin amount pairs by number with the CoinsPrice constant of the same suffix. Prices are
	/// display strings, not numeric values.
	/// </summary>
	public const int coinsItemValue1 = 100;
	public const int coinsItemValue2 = 225;
	public const int coinsItemValue3 = 550;
	public const int coinsItemValue4 = 1200;
	public const string CoinsPrice1 = "$0.99";
	public const string CoinsPrice2 = "$1.99";
	public const string CoinsPrice3 = "$4.99";
	public const string CoinsPrice4 = "$9.99";
}
