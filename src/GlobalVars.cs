/*
 * Holds the player's ticket balance, bet and sound settings as static fields shared across the
 * game, and keeps them in Unity's PlayerPrefs. Save writes each persisted field and flushes. Load
 * restores only the keys that exist, so any missing key leaves its initializer value, and then
 * sets the two volumes from the Music and Sound flags.
 */
using UnityEngine;
using System;

public static class GlobalVars
{
    public static int Bet = 3;
    public static int Tickets = 50000;
    public static int Purchased = 0;
    public static int Music = 1;
    public static int Sound = 1;
    public static int FirstTime = 1;
    public static float MusicVolume = 1f;
    public static float SoundVolume = 1f;
    /// <summary>
    /// This is set relative to when the class is first used, so a first run waits 20 hours; Load
    /// replaces it when a saved value exists.
    /// </summary>
    public static System.DateTime NextDailyBonusTimeStamp = System.DateTime.Now + new System.TimeSpan(20, 0, 0);
    public static DateTime NextAdTimeStamp = System.DateTime.Now + new System.TimeSpan(0, 5, 0);

    public static void IncTickets(int Amount)
    {
        Tickets += Amount;
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("Purchased", Purchased);
        PlayerPrefs.SetInt("Bet", Bet);
        PlayerPrefs.SetInt("Tickets", Tickets);
        PlayerPrefs.SetInt("Music", Music);
        PlayerPrefs.SetInt("Sound", Sound);
        PlayerPrefs.SetInt("FirstTime", FirstTime);
        // PlayerPrefs has no long or DateTime setter, so the timestamp is stored as its tick count
        // in text.
        PlayerPrefs.SetString("NextBonus", NextDailyBonusTimeStamp.Ticks.ToString());
        PlayerPrefs.Save();
    }

    public static void Load()
    {
        if (PlayerPrefs.HasKey("Purchased"))
        {
            Purchased = PlayerPrefs.GetInt("Purchased");
        }
        if (PlayerPrefs.HasKey("Bet"))
        {
            Bet = PlayerPrefs.GetInt("Bet");
        }
        if (PlayerPrefs.HasKey("Tickets"))
        {
            Tickets = PlayerPrefs.GetInt("Tickets");
        }
        if (PlayerPrefs.HasKey("Music"))
        {
            Music = PlayerPrefs.GetInt("Music");
        }
        if (PlayerPrefs.HasKey("Sound"))
        {
            Sound = PlayerPrefs.GetInt("Sound");
        }
        if (PlayerPrefs.HasKey("FirstTime"))
        {
            FirstTime = PlayerPrefs.GetInt("FirstTime");
        }
        if (PlayerPrefs.HasKey("NextBonus"))
        {
            string TimeTicks = PlayerPrefs.GetString("NextBonus");
            long ticks = 0;

            // If parsing fails, ticks stays 0 and the timestamp becomes DateTime.MinValue.
            long.TryParse(TimeTicks, out ticks);
            NextDailyBonusTimeStamp = new System.DateTime(ticks);
        }
        // The int flag is copied as the volume, so 1 gives full volume and 0 gives silence.
        MusicVolume = Music;
        SoundVolume = Sound;
    }
}
