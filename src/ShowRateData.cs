/*
 * Holds a player's five ratings for one show.
 */
using UnityEngine;

public class ShowRateData
{
    public long playerId;
    public int showId;
    public int cuteRate;
    public int vividRate;
    public int simpleRate;
    public int graceRate;
    public int gloryRate;
}
