/*
 * Stores up to PROFILE_LENGTH player profiles in PlayerPrefs, one slot per profile under keys of
 * "user" plus slot plus field. Slots 1 to count must stay contiguous, because the count stops at
 * the first missing name key. Adding writes the next slot and deleting shifts later slots down by
 * one; both also notify the web service when a connection exists. The selected profile's name is
 * saved under "SelectedPlayer" and cached in a static field, and each change refreshes
 * FirstMenuController's stats.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProfileManager : Singleton<ProfileManager>
{

    public const int PROFILE_LENGTH = 6;
    protected ProfileManager() { }

    #region selected Player
    static private Player selectedPlayer;

    public Player GetSelectedPlayer()
    {
        if (selectedPlayer == null)
        {
            // With no cached player the saved name is looked up on every call, and the result
            // isn't stored; null comes back if no slot matches.
            string name = PlayerPrefs.GetString("SelectedPlayer", string.Empty);
            return GetPlayerObjectByName(name);
        }
        return selectedPlayer;
    }

    public void SetSelectedPlayer(Player player)
    {
        // Null, or the player already selected, clears the selection instead.
        if (player != null && selectedPlayer != player)
        {
            selectedPlayer = player;
            PlayerPrefs.SetString("SelectedPlayer", player.name);
        }
        else
        {
            selectedPlayer = null;
            PlayerPrefs.SetString("SelectedPlayer", string.Empty);
        }
        // Needs FirstMenuController.INSTANCE to exist.
        FirstMenuController.INSTANCE.SetStatsPlayer();
    }
    #endregion

    #region Player
    public void SetFirstPlayerAsSelected()
    {
        var players = GetAllPlayers();
        if (players.Count > 0)
        {
            SetSelectedPlayer(players[0]);
        }
        else
        {
            SetSelectedPlayer(null);
        }
    }

    #region Get Player
    public Player GetPlayerObjectByName(string name)
    {
        int length = GetPlayersCount();
        // Exact, case-sensitive match; the first matching slot wins.
        for (int i = 1; i <= length; i++)
        {
            string playerName = PlayerPrefs.GetString("user" + i + "name", string.Empty);
            if (playerName.Equals(name))
            {
                return GetPlayerObjectByIndex(i);
            }
        }
        return null;
    }

    public Player GetPlayerObjectByIndex(int index)
    {
        Player player = new Player();
        // Indexes above PROFILE_LENGTH give a Player with empty name and zero scores.
        if (index <= PROFILE_LENGTH)
        {
            player.name = PlayerPrefs.GetString("user" + index + "name", string.Empty);
            player.uniqeId = PlayerPrefs.GetString("user" + index + "uniqeid", string.Empty);
            player.iraqScore = PlayerPrefs.GetInt("user" + index + "Iraqscore", 0);
            player.syriaScore = PlayerPrefs.GetInt("user" + index + "Syriascore", 0);
            player.qazaScore = PlayerPrefs.GetInt("user" + index + "Qazascore", 0);
        }
        return player;
    }
    #endregion

    #region Delete Player
    public void DeletePlayer(Player player)
    {
        // The count is read before deleting, since GetPlayersCount stops at a gap: with four
        // players, deleting slot 2 first would make it return 1.
        int length = GetPlayersCount();
        int index = GetPlayerIndex(player);

        if (index != -1)
        {
            DeletePrefsKey(index);
            RefragmentPrefs(index, length);
            if (Singleton<WebServiceManager>.INSTANCE.IsInternetConnection())
            {
                Singleton<WebServiceManager>.INSTANCE.RemoveUser(player.name, player.uniqeId);
            }
        }
        // Compared by the stored name, since the passed object need not be the cached one.
        if (player.name.Equals(PlayerPrefs.GetString("SelectedPlayer", string.Empty)))
        {
            SetFirstPlayerAsSelected();
        }
    }

    private void DeletePrefsKey(int index)
    {
        PlayerPrefs.DeleteKey("user" + index + "name");
        PlayerPrefs.DeleteKey("user" + index + "Iraqscore");
        PlayerPrefs.DeleteKey("user" + index + "Syriascore");
        PlayerPrefs.DeleteKey("user" + index + "Qazascore");
        PlayerPrefs.DeleteKey("user" + index + "uniqeid");
    }

    /// <summary>
    /// With four players and slot 2 deleted, slots 3 and 4 are copied to 2 and 3, then slot 4 is
    /// removed.
    /// </summary>
    public void RefragmentPrefs(int index, int length)
    {
        for (int i = index; i < length; i++)
        {
            Player player = GetPlayerObjectByIndex(i + 1);
            AddPrefsKey(player, i);
        }
        // The last slot now duplicates the one below it, or is the deleted slot itself when index
        // equals length.
        DeletePrefsKey(length);
    }
    #endregion

    #region Add Player
    public void AddPlayer(string name)
    {
        int length = GetPlayersCount();
        // The new profile goes in the slot after the last. Capacity and name aren't checked here;
        // IsEmptyNewPlace and IsUserNamePerfect test them.
        length++;

        Player player = new Player();
        player.name = name;
        // Every profile added on the same device gets the same id.
        player.uniqeId = SystemInfo.deviceUniqueIdentifier;
        AddPrefsKey(player, length);
        SetSelectedPlayer(player);

        if (Singleton<WebServiceManager>.INSTANCE.IsInternetConnection())
        {
            Singleton<WebServiceManager>.INSTANCE.AddUser(player.name, player.uniqeId, 0);
        }

    }
    private void AddPrefsKey(Player player, int index)
    {
        PlayerPrefs.SetString("user" + index + "name", player.name);
        PlayerPrefs.SetString("user" + index + "uniqeid", player.uniqeId);
        PlayerPrefs.SetInt("user" + index + "Iraqscore", player.iraqScore);
        PlayerPrefs.SetInt("user" + index + "Syriascore", player.syriaScore);
        PlayerPrefs.SetInt("user" + index + "Qazascore", player.qazaScore);
    }

    #endregion

    #region Get unknown Player infromation
    public int GetPlayerIndex(Player player)
    {
        var players = GetAllPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            // No player, as when none is selected, gives -1.
            if (player != null && players[i].name.Equals(player.name))
            {
                // Slots are 1-based, matching the PlayerPrefs keys.
                return i + 1;
            }
        }
        return -1;
    }

    public int GetPlayersCount()
    {
        // Names in slots 1 to 3 and none in 4 breaks at i = 4 and returns 3; all six present ends
        // the loop at i = 7 and returns 6.
        int i = 1;
        for (; i <= PROFILE_LENGTH; i++)
        {
            if (!PlayerPrefs.HasKey("user" + i + "name"))
            {
                break;
            }
        }

        return i - 1;
    }

    public List<Player> GetAllPlayers()
    {
        List<Player> list = new List<Player>();
        int length = GetPlayersCount();
        for (int i = 1; i <= length; i++)
        {
            Player player = GetPlayerObjectByIndex(i);
            list.Add(player);
        }
        return list;
    }
    #endregion

    #region data check
    public bool IsUserNamePerfect(string username)
    {
        if (username == null || username == string.Empty || username.Length == 0 || username.Equals(string.Empty))
        {
            return false;
        }
        List<Player> playerList = GetAllPlayers();
        foreach (Player player in playerList)
        {
            // Case-insensitive, so "Abc" is rejected when "abc" exists.
            if (string.Equals(username.ToLower(), player.name.ToLower()))
            {
                return false;
            }
        }
        return true;
    }

    public bool IsEmptyNewPlace()
    {
        // True while fewer than six slots are used.
        if (GetPlayersCount() < PROFILE_LENGTH)
        {
            return true;
        }
        else return false;
    }
    #endregion
    #endregion
}

/// <summary>
/// A plain profile record; new ones have empty strings and zero scores, the same defaults used when
/// a PlayerPrefs key is missing.
/// </summary>
public class Player
{
    public string name = string.Empty;
    public string uniqeId = string.Empty;
    public int iraqScore;
    public int syriaScore;
    public int qazaScore;
}
