using UnityEngine;

/// <summary>
/// One car in the match; GameManager finds and removes entries by reference.
/// </summary>
public class CarInList
{
    public GameObject GO;
    public CarHP carHP;
    public int aggro;
    public bool isBot;
    public int id;

    public CarInList(GameObject GO, CarHP carHP, int aggro, bool isBot, int id)
    {
        this.GO = GO;
        this.carHP = carHP;
        this.aggro = aggro;
        this.isBot = isBot;
        this.id = id;
    }
}
