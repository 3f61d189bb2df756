/*
 * Plain data for one level: enemy count, reward, enemy level, arena scene index and, for duels,
 * the opponent index.
 */
using UnityEngine;

public class LvLSetings 
{
    public int enemiNumber;
    public int reward;
    public int enemyLvL;
    public int arenaID;
    public int vsEnemiID;

    /// <summary>
    /// This overload leaves vsEnemiID at 0; the other sets all five values for duel levels.
    /// </summary>
    public LvLSetings(int enemiNumber, int reward, int enemyLvL, int arenaID)
    {
        this.enemiNumber = enemiNumber;
        this.reward = reward;
        this.enemyLvL = enemyLvL;
        this.arenaID = arenaID;
    }
    public LvLSetings(int enemiNumber, int reward, int enemyLvL, int arenaID,int vsEnemiID)
    {
        this.enemiNumber = enemiNumber;
        this.reward = reward;
        this.enemyLvL = enemyLvL;
        this.arenaID = arenaID;
        this.vsEnemiID = vsEnemiID;
    }
}
