/*
 * Persists game progress to Backup.dat in the persistent data path with BinaryFormatter: an int
 * version tag, then one BackUpVersionN record whose Save and Load move data between the game and
 * the record. Start sets the current version and the path, then loads. Save is static and is
 * called by ApplicationManager when the app is backgrounded outside a round, so it relies on Start
 * having set the path. Load writes defaults through InitData first, then either imports legacy
 * PlayerPrefs data when no file exists or reads the file, deleting it when reading fails.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;

public class BackupManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start and static so the static Save can reach them.
    /// </summary>
    static string backupFilePath;
    static int currentVersion;

    void Start()
    {
        // Version written by Save and used by InitData to pick defaults. Load instead follows the
        // version stored in the file, so older files are still read through their own record type.
        currentVersion = 5;
        backupFilePath = Path.Combine(Application.persistentDataPath, "Backup.dat");
        Load();
    }

    /// <summary>
    /// Deletes any old file and rewrites it from scratch: first the version number, then a record
    /// of the matching type filled from live game state by its Save method. A serialization failure
    /// is only logged, leaving a file that holds the version tag alone.
    /// </summary>
    public static void Save()
    {
        Debug.Log("Save");
        if (File.Exists(backupFilePath))
        {
            File.Delete(backupFilePath);
        }

        BinaryFormatter binaryFormatter = new BinaryFormatter();
        using StreamWriter myStream = new StreamWriter(backupFilePath);

        // The version tag must come first because Load deserializes it before choosing the record
        // type.
        binaryFormatter.Serialize(myStream.BaseStream, currentVersion);
        myStream.Flush();

        // Only the case matching currentVersion runs; any other value would write the tag alone.
        switch (currentVersion)
        {
            case 0:
                BackUpVersion0 backUpVersion0 = new BackUpVersion0();
                backUpVersion0.Save();
                try
                {
                    binaryFormatter.Serialize(myStream.BaseStream, backUpVersion0);
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    Debug.Log("Failed to serialize. Reason " + e.Message);
                }
                break;
            case 1:
                BackUpVersion1 backUpVersion1 = new BackUpVersion1();
                backUpVersion1.Save();
                try
                {
                    binaryFormatter.Serialize(myStream.BaseStream, backUpVersion1);
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    Debug.Log("Failed to serialize. Reason " + e.Message);
                }
                break;
            case 2:
                BackUpVersion2 backUpVersion2 = new BackUpVersion2();
                backUpVersion2.Save();
                try
                {
                    binaryFormatter.Serialize(myStream.BaseStream, backUpVersion2);
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    Debug.Log("Failed to serialize. Reason " + e.Message);
                }
                break;
            case 3:
                BackUpVersion3 backUpVersion3 = new BackUpVersion3();
                backUpVersion3.Save();
                try
                {
                    binaryFormatter.Serialize(myStream.BaseStream, backUpVersion3);
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    Debug.Log("Failed to serialize. Reason " + e.Message);
                }
                break;
            case 4:
                BackUpVersion4 backUpVersion4 = new BackUpVersion4();
                backUpVersion4.Save();
                try
                {
                    binaryFormatter.Serialize(myStream.BaseStream, backUpVersion4);
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    Debug.Log("Failed to serialize. Reason " + e.Message);
                }
                break;
            case 5:
                BackUpVersion5 backUpVersion5 = new BackUpVersion5();
                backUpVersion5.Save();
                try
                {
                    binaryFormatter.Serialize(myStream.BaseStream, backUpVersion5);
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    Debug.Log("Failed to serialize. Reason " + e.Message);
                }
                break;
        }
        myStream.Flush();
        myStream.Close();
    }

    /// <summary>
    /// InitData runs first so every value has a default, even when there is no file or reading
    /// fails.
    /// </summary>
    public void Load()
    {
        Debug.Log("Load");

        InitData();

        // With no file and a GameNumber key in PlayerPrefs, data from the older PlayerPrefs
        // storage is imported and all keys are erased, so the import happens once. The imported
        // values reach the file at the next Save.
        if (!File.Exists(backupFilePath))
        {
            if (PlayerPrefs.HasKey("GameNumber"))
            {
                LoadFromPlayerPrefs();
                PlayerPrefs.DeleteAll();

            }
            return;
        }

        BinaryFormatter binaryFormatter = new BinaryFormatter();
        using StreamReader myStream = new StreamReader(backupFilePath);

        // -1 matches no case, so an unreadable version skips the record read, and because fail is
        // set the file is deleted.
        int version = -1;
        bool fail = false;
        try
        {
            version = (int)binaryFormatter.Deserialize(myStream.BaseStream);
        }
        catch (System.Runtime.Serialization.SerializationException e)
        {
            fail = true;
            Debug.Log("Failed to deserialize. Reason: " + e.Message);
        }

        switch (version)
        {
            case 0:
                try
                {
                    BackUpVersion0 backUpVersion0 = (BackUpVersion0)binaryFormatter.Deserialize(myStream.BaseStream);
                    backUpVersion0.Load();
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    fail = true;
                    Debug.Log("Failed to deserialize. Reason: " + e.Message);
                }
                break;
            case 1:
                try
                {
                    BackUpVersion1 backUpVersion1 = (BackUpVersion1)binaryFormatter.Deserialize(myStream.BaseStream);
                    backUpVersion1.Load();
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    fail = true;
                    Debug.Log("Failed to deserialize. Reason: " + e.Message);
                }
                break;
            case 2:
                try
                {
                    BackUpVersion2 backUpVersion2 = (BackUpVersion2)binaryFormatter.Deserialize(myStream.BaseStream);
                    backUpVersion2.Load();
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    fail = true;
                    Debug.Log("Failed to deserialize. Reason: " + e.Message);
                }
                break;
            case 3:
                try
                {
                    BackUpVersion3 backUpVersion3 = (BackUpVersion3)binaryFormatter.Deserialize(myStream.BaseStream);
                    backUpVersion3.Load();
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    fail = true;
                    Debug.Log("Failed to deserialize. Reason: " + e.Message);
                }
                break;
            case 4:
                try
                {
                    BackUpVersion4 backUpVersion4 = (BackUpVersion4)binaryFormatter.Deserialize(myStream.BaseStream);
                    backUpVersion4.Load();
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    fail = true;
                    Debug.Log("Failed to deserialize. Reason: " + e.Message);
                }
                break;
            // Only the current version also catches a stream that ends early; for the other
            // versions an EndOfStreamException is not caught here.
            case 5:
                try
                {
                    BackUpVersion5 backUpVersion5 = (BackUpVersion5)binaryFormatter.Deserialize(myStream.BaseStream);
                    backUpVersion5.Load();
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    fail = true;
                    Debug.Log("Failed to deserialize. Reason: " + e.Message);
                } catch (System.IO.EndOfStreamException e)
                {
                    fail = true;
                    Debug.Log("EndOfStreamException. Reason: " + e.Message);
                }
                break;
        }
        myStream.Close();

        // A file that fails to read is removed so the next Save writes a fresh one, while the
        // InitData defaults remain in effect.
        if (fail)
        {   
            Debug.Log("Failed to read");
            File.Delete(backupFilePath);

        }

    }

    /// <summary>
    /// Copies best score, currency, best currency, the effects toggle, unlocked skins, selected
    /// skin and game count from PlayerPrefs into the managers. Missing keys read as 0, and the
    /// effects toggle defaults to on.
    /// </summary>
    void LoadFromPlayerPrefs()
    {
        ApplicationManager.instance.ScoreBest = PlayerPrefs.GetFloat("BestScore");
        ApplicationManager.instance.SoftCurrency = PlayerPrefs.GetInt("Currency");
        ApplicationManager.instance.CurrencyBest = PlayerPrefs.GetInt("BestCurrency");
        ApplicationManager.instance.UiManagerScript.GM_FXToggle.isOn = PlayerPrefsX.GetBool("FxOn", true);
        // The existing list is cleared, then replaced by a new list built from the stored array.
        if (ApplicationManager.instance.ShopManagerScript.SkinUnlocked != null)
        {
            ApplicationManager.instance.ShopManagerScript.SkinUnlocked.Clear();
        }
        ApplicationManager.instance.ShopManagerScript.SkinUnlocked = PlayerPrefsX.GetIntArray("SkinUnlocked",0,1).ToList();
        ApplicationManager.instance.ShopManagerScript.SkinSelected = PlayerPrefs.GetInt("SkinSelected");
        ApplicationManager.instance.UiManagerScript.NumberOfGames = PlayerPrefs.GetInt("GameNumber");
    }

    /// <summary>
    /// Lets the record type for currentVersion write its defaults into the game, so with version 5
    /// only BackUpVersion5.Init runs.
    /// </summary>
    void InitData()
    {
        Debug.Log("Init");

        switch (currentVersion)
        {
            case 0:
                BackUpVersion0 backUpVersion0 = new BackUpVersion0();
                backUpVersion0.Init();
                break;
            case 1:
                BackUpVersion1 backUpVersion1 = new BackUpVersion1();
                backUpVersion1.Init();
                break;
            case 2:
                BackUpVersion2 backUpVersion2 = new BackUpVersion2();
                backUpVersion2.Init();
                break;
            case 3:
                BackUpVersion3 backUpVersion3 = new BackUpVersion3();
                backUpVersion3.Init();
                break;
            case 4:
                BackUpVersion4 backUpVersion4 = new BackUpVersion4();
                backUpVersion4.Init();
                break;
            case 5:
                BackUpVersion5 backUpVersion5 = new BackUpVersion5();
                backUpVersion5.Init();
                break;
        }
    }


}
