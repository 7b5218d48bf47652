/*
 * Loads per-hero tuning rows, enemy stats and general settings, either from local CSV files or
 * from spreadsheet query responses, and pushes them into SSManager, Defence_M, LevelManager,
 * EnemyPool and GeneralData, so those singletons must exist before any of these static methods
 * run. GetData picks sheetName from Game.c_Hero and reads the local CSVs. ParseData handles server
 * responses as a chain: the hero table requests the monsters table, the monsters table requests
 * the general table, and the general table starts the game. The shared serverDataLoaded flag
 * decides whether ParseData acts at all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages loading heroes data from ALL worksheets
/// </summary>
public class DataSC : MonoBehaviour
{

	static public DataSC Ins;
	/// <summary>
	/// While true, ParseData returns at once for every response. readLocalData and the
	/// general-table branch set it to true, and GetData clears it only just before its own local
	/// read sets it again.
	/// </summary>
	public static bool serverDataLoaded;

	public static string witchSheetName = "Witch";
	public static string mageSheetName = "EvilWizard";
	public static string racoonSheetName = "Racoon";
	public static string wwSheetName = "WhiteWitch";
	public static string enemiesSheetName = "Enemies";
	/// <summary>
	/// Holds the current hero's sheet name, used both as the CSV file name in readLocalData and as
	/// the table name matched against objTypeNames[0] in ParseData. It starts as the witch sheet,
	/// so responseTimeOut before any GetData reads witch data.
	/// </summary>
	public static string sheetName = "Witch";
	public static string monstersSheetName = "Monsters";
	public static string generalSheetName = "General";

	//Data que guarda las tablas de los personajes
	public static List<List<int>> heroDataList;

	//Data que guarda las tablas de los enemigos
	public static List<List<int>> enemyDataList;

	// Create this object to parse the code
	[Serializable]
	public struct HeroData
	{
		public int Base;
		public int Lines;
		public int Time;
		public int SS_Offset;
		public int SS_Time;
		public int Defense_Time;
		public int Defense_MaxLines;
		public int Defense_Taps;
	}

	[Serializable]
	public struct GeneralDataStruct
	{
		public int Chest_AppearRate;
		public int Chest_CoinsToGive;
		public int CoinDropRate;
		public int CoinsToRevive;
		public int InitialGold;
		public int BaseJumpUnlock;
		public int MonstersToKill;
		public int LuckModifier;
		public int SsTimeModifier;
		public int SpellTimeModifier;
		public int StaffSSAmount;
		public int StaffPowerRandom;
		public int StaffLuckModifier;
		public int TimeReducer;
	}

	// Create this object to parse the code
	[Serializable]
	public struct EnemyData
	{
		public int Hitpoints;
		public int Score;
		public int Gold;
	}


	void Awake()
	{
		Ins = this;
	}

	// Funcion por si se ha excedido el tiempo de carga, coger los datos locales
	public static void responseTimeOut()
	{
		// Inside readLocalData, the enemies read calls playGame, so the game is started before
		// setGeneralDataLocal runs on the next line.
		readLocalData(sheetName);
		GeneralData.setGeneralDataLocal();
	}

	// Solo llamar desde Main Menú. Metemos General
	public static void GetData(bool runtime)
	{
		// A hero id that matches no case leaves sheetName at whatever value it held before.
		switch (Game.c_Hero)
		{
			case Game.H_WITCH:
				sheetName = witchSheetName;
				break;
			case Game.H_MAGE:
				sheetName = mageSheetName;
				break;
			case Game.H_RACOON:
				sheetName = racoonSheetName;
				break;
			case Game.H_WHITE_WITCH:
				sheetName = wwSheetName;
				break;
		}

		serverDataLoaded = false;
		readLocalData(sheetName);
		GeneralData.setGeneralDataLocal();
	}

	public static void ParseData(CloudConnectorCore.QueryType query, List<string> objTypeNames, List<string> jsonData)
	{
		if (serverDataLoaded)
		{
			return;
		}


		// This runs for every response that gets past the flag, so after a monsters or general
		// response the static list is a new empty one; LevelManager keeps the list that the hero
		// branch handed it.
		heroDataList = new List<List<int>>();

		// The three ifs each compare objTypeNames[0] against a different table name, so a response
		// enters only the branch for its own table.
		if (query == CloudConnectorCore.QueryType.getTable && string.Compare(objTypeNames[0], sheetName) == 0)
		{
			// The hero table needs at least five rows. Row 0 supplies the shared SS values,
			// defence max lines and taps. Rows 0 to 4 give the defence time for bases 4 to 8, so
			// for example row 2 sets base 6.
			HeroData[] heroesLocal = GSFUJsonHelper.JsonArray<HeroData>(jsonData[0]);
			SSManager.Ins.setSS(heroesLocal[0].SS_Offset, heroesLocal[0].SS_Time);

			Defence_M.Ins.defenceMaxLines = heroesLocal[0].Defense_MaxLines;
			Defence_M.Ins.defenceTime_Base4 = heroesLocal[0].Defense_Time;
			Defence_M.Ins.defenceTime_Base5 = heroesLocal[1].Defense_Time;
			Defence_M.Ins.defenceTime_Base6 = heroesLocal[2].Defense_Time;
			Defence_M.Ins.defenceTime_Base7 = heroesLocal[3].Defense_Time;
			Defence_M.Ins.defenceTime_Base8 = heroesLocal[4].Defense_Time;
			Defence_M.Ins.tapsToFill = heroesLocal[0].Defense_Taps;

			// iterate and parse all  heroes

			for (int i = 0; i < heroesLocal.Length; i++)
			{
				// Each row is stored as [Base, Lines, Time]; readers of LevelManager.heroDataList
				// depend on this index order.
				List<int> tempHeroData = new List<int>();
				tempHeroData.Add(heroesLocal[i].Base);
				tempHeroData.Add(heroesLocal[i].Lines);
				tempHeroData.Add(heroesLocal[i].Time);

				heroDataList.Add(tempHeroData);
			}

			LevelManager.Ins.heroDataList = heroDataList;
			// Requesting the monsters table continues the chain: its response comes back into
			// ParseData and hits the next branch.
			CloudConnectorCore.GetTable(monstersSheetName, true);
		}

		// ENEMIES - Updated on server
		if (query == CloudConnectorCore.QueryType.getTable && string.Compare(objTypeNames[0], monstersSheetName) == 0)
		{
			enemyDataList = new List<List<int>>();
			EnemyData[] enemiesLocal = GSFUJsonHelper.JsonArray<EnemyData>(jsonData[0]);

			for (int i = 0; i < enemiesLocal.Length; i++)
			{
				List<int> tempEnemyData = new List<int>();
				tempEnemyData.Add(enemiesLocal[i].Hitpoints);
				tempEnemyData.Add(enemiesLocal[i].Score);
				tempEnemyData.Add(enemiesLocal[i].Gold);

				enemyDataList.Add(tempEnemyData); //We have all the list with the monsters values
			}

			EnemyPool.Ins.setEnemiesData(enemyDataList);
			CloudConnectorCore.GetTable(generalSheetName, true);
		}


		// GENERAL 
		if (query == CloudConnectorCore.QueryType.getTable && string.Compare(objTypeNames[0], generalSheetName) == 0)
		{
			// Only row 0 of the general table is read; any further rows are ignored.
			GeneralDataStruct[] generalLocal = GSFUJsonHelper.JsonArray<GeneralDataStruct>(jsonData[0]);

			GeneralData.chestAppearRate = generalLocal[0].Chest_AppearRate;
			GeneralData.chestCoinstoGive = generalLocal[0].Chest_CoinsToGive;
			GeneralData.COIN_DROP_RATE = generalLocal[0].CoinDropRate;
			GeneralData.COINS_TO_REVIVE = generalLocal[0].CoinsToRevive;
			GeneralData.INITIAL_GOLD = generalLocal[0].InitialGold;
			GeneralData.BASE_JUMP_UNLOCK = generalLocal[0].BaseJumpUnlock;
			GeneralData.MONSTERS_TO_KILL = generalLocal[0].MonstersToKill;
			GeneralData.LUCK_MODIFIER = generalLocal[0].LuckModifier;
			GeneralData.SS_MODIFIER = generalLocal[0].SsTimeModifier;
			GeneralData.SPELL_TIME_MODIFIER = generalLocal[0].SpellTimeModifier;
			GeneralData.STAFF_SS_AMOUNT = generalLocal[0].StaffSSAmount;
			GeneralData.STAFF_POWER_RANDOM = generalLocal[0].StaffPowerRandom;
			GeneralData.STAFF_LUCK_MODIFIER = generalLocal[0].StaffLuckModifier;
			GeneralData.DECREASE_TIME_MODIFIER = generalLocal[0].TimeReducer;

			// NOW WE CAN JUST PLAY THE GAME. ALL THE INFO AND I2 LOADED
			MainMenuManager.Ins.playGame();
			// Setting the flag after the general table ends the chain, and any later response is
			// dropped by the early return.
			serverDataLoaded = true;
		}
	}
	#region DATA READ FROM CSV
	public static void readLocalData(string _file)
	{
		List<Dictionary<string, object>> localData = CSVReader.Read(_file);

		heroDataList = new List<List<int>>();

		// Every (int) cast here unboxes a dictionary value, so each cell must hold a boxed int or
		// the cast throws InvalidCastException. As on the server path, the file needs at least
		// five rows for the base 4 to 8 defence times.
		SSManager.Ins.setSS((int)localData[0]["SS_Offset"], (int)localData[0]["SS_Time"]);

		Defence_M.Ins.defenceMaxLines = (int)localData[0]["Defense_MaxLines"];
		Defence_M.Ins.defenceTime_Base4 = (int)localData[0]["Defense_Time"];
		Defence_M.Ins.defenceTime_Base5 = (int)localData[1]["Defense_Time"];
		Defence_M.Ins.defenceTime_Base6 = (int)localData[2]["Defense_Time"];
		Defence_M.Ins.defenceTime_Base7 = (int)localData[3]["Defense_Time"];
		Defence_M.Ins.defenceTime_Base8 = (int)localData[4]["Defense_Time"];

		Defence_M.Ins.tapsToFill = (int)localData[0]["Defense_Taps"];

		for (int i = 0; i < localData.Count; i++)
		{
			List<int> tempData = new List<int>();
			tempData.Add((int)localData[i]["Base"]);
			tempData.Add((int)localData[i]["Lines"]);
			tempData.Add((int)localData[i]["Time"]);

			heroDataList.Add(tempData);

		}

		LevelManager.Ins.heroDataList = heroDataList;

		// The enemies read ends by calling playGame, so the game starts before serverDataLoaded is
		// set on the line below.
		readLocalDataEnemies();

		serverDataLoaded = true;

	}

	public static void readLocalDataEnemies()
	{
		// The enemies file name is fixed, whichever hero is selected.
		List<Dictionary<string, object>> localData = CSVReader.Read(enemiesSheetName);

		enemyDataList = new List<List<int>>();

		for (int i = 0; i < localData.Count; i++)
		{
			List<int> tempEnemyData = new List<int>();
			tempEnemyData.Add((int)localData[i]["Hitpoints"]);
			tempEnemyData.Add((int)localData[i]["Score"]);
			tempEnemyData.Add((int)localData[i]["Gold"]);

			enemyDataList.Add(tempEnemyData); //We have all the list with the monsters values
		}

		EnemyPool.Ins.setEnemiesData(enemyDataList);

		//Ahora que ya tenemos los datos todo iniciado
		//vamos a loadear la primera escena
		MainMenuManager.Ins.playGame();
	}
	#endregion
}
