/*
 * Loads the per-hero spell table and the shared General table into static fields, either from a
 * cloud spreadsheet or from local CSV files. GetAllSpells chooses the sheet from Game.c_Hero. It
 * then reads the local file, or requests the cloud table and starts a timeout whose handler,
 * responseTimeOut, falls back to local data. ParseData turns the cloud rows into spellData and
 * then requests the General table, which ParseGeneralData copies into GeneralData. sheetName is
 * shared state that ParseData checks each reply against.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public static class SpellData
{  
    public static string witchSheetName = "Witch";
    public static string mageSheetName = "EvilWizard";
    public static string racoonSheetName = "Racoon";
    public static string wwSheetName = "WhiteWitch";
    /// <summary>
    /// Current sheet; a hero not matched in the switches keeps whatever value was last set here.
    /// </summary>
    public static string sheetName = "Witch";

    /// <summary>
    /// One inner list per table row, always in the order MinScore, MaxScore, Base, Lines, Time.
    /// </summary>
    public static List<List<int>> spellData;
    public static List<List<int>> gData;
    static SpellInfo player;
    static SpellData.GeneralInfo generalInfo;
    public static bool serverDataLoaded;

    public static void GetAllSpells(bool runtime)
    {
        Debug.Log("<color=yellow>Retrieving all Gestures Base 6 from the Cloud.</color>");
        switch (Game.c_Hero)
        {
            case Game.H_WITCH: sheetName = witchSheetName; break;
            case Game.H_MAGE: sheetName = mageSheetName; break;
            case Game.H_RACOON: sheetName = racoonSheetName; break;
            case Game.H_WHITE_WITCH: sheetName = wwSheetName; break;
           
        }

        // Cleared before each load and set only by ParseData after a matching cloud reply; the
        // local path never sets it.
        serverDataLoaded = false;
        if (TestConfig.Ins.readLocalData)
        {
            readLocalData(sheetName);
            GeneralData.setGeneralDataLocal();
        }
        else
        {
            // The cloud request is paired with a timeout started in LevelManager; responseTimeOut
            // then reads the same sheet locally.
            CloudConnectorCore.GetTable(sheetName, runtime);
            LevelManager.Ins.startDataTimeOut();
        }

    }

    public static void responseTimeOut() {
        // Loads the current sheet and the general values locally, the same way as the local-config
        // branch of GetAllSpells.
        readLocalData(sheetName);
        GeneralData.setGeneralDataLocal();
    }

    public static void getGeneralData() {
        Debug.Log("<color=red>Retrieving general info from the Cloud.</color>");
        CloudConnectorCore.GetTable("General", true);
    }

    public static void getOutfitsData() {

        switch (Game.c_Hero)
        {
            case Game.H_WITCH: sheetName = witchSheetName; break;
            case Game.H_MAGE: sheetName = mageSheetName; break;
            case Game.H_RACOON: sheetName = racoonSheetName; break;
            case Game.H_WHITE_WITCH: sheetName = wwSheetName; break;

        }


        Debug.Log("<color=green>Retrieving Outfit info from the Cloud.</color>");
        // Uses the same sheet selection as GetAllSpells, but always requests the cloud table, with
        // no timeout or local fallback.
        CloudConnectorCore.GetTable(sheetName, true);
    }

    public static void ParseData(CloudConnectorCore.QueryType query,
            List<string> objTypeNames, List<string> jsonData)
    {
        spellData = new List<List<int>>();
        for (int i = 0; i < objTypeNames.Count; i++)
        {
            Debug.Log("Data type/table: " + objTypeNames[i]);
        }



        // Only a getTable reply whose first table name equals the current sheetName is parsed, so
        // a General reply or one for another hero is ignored here.
        if (query == CloudConnectorCore.QueryType.getTable &&
                 String.Compare(objTypeNames[0], sheetName) == 0)
        {

            // SpellInfo is our JSON serializable object mapped to the spreadsheet fields.
            SpellInfo[] _data =
                GSFUJsonHelper.JsonArray<SpellInfo>(jsonData[0]);

            Debug.Log("-------------------- SS Inclemente" + _data[0].SS_Increment);
            Debug.Log("-------------------- SS Time" + _data[0].SS_Time);

            // SS settings come from the first row only; the SS columns of the other rows are not
            // read.
            SSManager.Ins.setSS(_data[0].SS_Increment, _data[0].SS_Time);

            string str = "<color=yellow>" + _data.Length.ToString() + " objects retrieved from the cloud and parsed:</color>";
            for (int i = 0; i < _data.Length; i++)
            {
                List<int> list = new List<int>();
                list.Add(_data[i].MinScore);
                list.Add(_data[i].MaxScore);
                list.Add(_data[i].Base);
                list.Add(_data[i].Lines);
                list.Add(_data[i].Time);
                str += "\n<color=blue>MinScore: " + _data[i].MinScore + "</color>\n" +
                "MaxScore: " + _data[i].MaxScore + "\n" +
                 "Base: " + _data[i].Base + "\n" +
                 "Lines: " + _data[i].Lines + "\n" +
                 "Time: " + _data[i].Time + "\n";

                spellData.Add(list);
            }
            Debug.Log(str);

            Debug.Log("Priniting list ");

            serverDataLoaded = true;
            // The General request is chained only after the spell sheet has parsed, so the general
            // settings load second.
            getGeneralData();
        }
    }

    /// <summary>
    /// Mirrors ParseData for a CSV file: the first row supplies the SS settings, and every row
    /// becomes a five-value list. The (int) casts unbox, so each cell object must already hold an
    /// int, or the cast throws.
    /// </summary>
    public static void readLocalData(string _file) {
        List<Dictionary<string, object>> localData = CSVReader.Read(_file);
        spellData = new List<List<int>>();

        SSManager.Ins.setSS((int)localData[0]["SS_Increment"], (int)localData[0]["SS_Time"]);

        for (int i = 0; i < localData.Count; i++) {
            List<int> list = new List<int>();
            list.Add((int)localData[i]["MinScore"]);
            list.Add((int)localData[i]["MaxScore"]);
            list.Add((int)localData[i]["Base"]);
            list.Add((int)localData[i]["Lines"]);
            list.Add((int)localData[i]["Time"]);

            spellData.Add(list);
        }
    }

    public static void ParseGeneralData(CloudConnectorCore.QueryType query,
            List<string> objTypeNames, List<string> jsonData)
    {
        Debug.Log("----------------- Getting General Data");
        for (int i = 0; i < objTypeNames.Count; i++)
        {
            Debug.Log("Data type/table: " + objTypeNames[i]);
        }

        if (query == CloudConnectorCore.QueryType.getTable)
        {
            if (String.Compare(objTypeNames[0], "General") == 0)
            {
                // GeneralInfo is our JSON serializable object mapped to the spreadsheet fields.
                SpellData.GeneralInfo[] _data =
                    GSFUJsonHelper.JsonArray<SpellData.GeneralInfo>(jsonData[0]);

                Debug.Log("-------------------- Chest_AppearRate " + _data[0].Chest_AppearRate);
                Debug.Log("-------------------- Chest_CoinsToGive " + _data[0].Chest_CoinsToGive);
                Debug.Log("-------------------- CoinsDropRate " + _data[0].CoinDropRate);
                Debug.Log("-------------------- CoinsToRevive " + _data[0].CoinsToRevive);
                Debug.Log("-------------------- BaseJumpUnlock " + _data[0].BaseJumpUnlock);

                // Only the first row of the General sheet is used; each field overwrites a static
                // in GeneralData.
                GeneralData.chestAppearRate = _data[0].Chest_AppearRate;
                GeneralData.chestCoinstoGive = _data[0].Chest_CoinsToGive;
                GeneralData.COIN_DROP_RATE = _data[0].CoinDropRate;
                GeneralData.COINS_TO_REVIVE = _data[0].CoinsToRevive;
                GeneralData.INITIAL_GOLD = _data[0].InitialGold;
                GeneralData.BASE_JUMP_UNLOCK = _data[0].BaseJumpUnlock;
            }
            // timeScale is restored to 1 on any getTable reply, even one not named General.
            Time.timeScale = 1f;
        }
    }

    public static void ParseSuitsData(CloudConnectorCore.QueryType query,
    List<string> objTypeNames, List<string> jsonData)
    {
    }

    [Serializable]
    public struct SpellInfo
    {
        public int MinScore;
        public int MaxScore;
        public int Base;
        public int Lines;
        public int Time;
        public int SS_Increment;
        public int SS_Time;
    }

    [Serializable]
    public struct SuitsInfo
    {
        public int Price_SilverHat;
        public int Price_SilverStaff;
        public int Price_SilverShirt;
        public int Price_SilverRobe;
        public int Price_GoldHat;
        public int Price_GoldStaff;
        public int Price_GoldShirt;
        public int Price_GoldRobe;
    }

    [Serializable]
    public struct GeneralInfo
    {
        public int Chest_AppearRate;
        public int Chest_CoinsToGive;
        public int CoinDropRate;
        public int CoinsToRevive;
        public int InitialGold;
        public int BaseJumpUnlock;
    }
}
