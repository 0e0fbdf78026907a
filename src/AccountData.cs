/*
 * Holds an account's nickname and serial number, and parses an optional date string into
 * LastLoginDate; without one, LastLoginDate keeps DateTime's default value.
 */
using System;
using UnityEngine;

public class AccountData
{
    public string Nickname;
    public string SerialNumber;

    public DateTime LastLoginDate;

    public AccountData(string nickname, string serialNumber, string dateString = null)
    {
        Nickname = nickname;
        SerialNumber = serialNumber;

        if (dateString != null)
        {
            LastLoginDate = DateTime.Parse(dateString);
        }
    }
}
