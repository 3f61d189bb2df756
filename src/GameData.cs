/*
 * Serializable record of the player's saved progress: level, championship and duel progress,
 * steering choice, current car, gold, per-car upgrades and the current game mode.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{
   public bool goToUpgrade;

    public int playerLevel;
    public int missionLevel;
    public int highestLevel;
    public int highestChempionatLevel;
    public int[] chempionateProgress;
    public int highestVSLevel;
    public int[] vsWinСounter;
    public int steeringType;
    public int menuSteeringChoose;
    public int curentCar;
    public int gold;
    public CarUpgrade[] carUpgrade;

    public PlayerData.GameState gameState;
}
