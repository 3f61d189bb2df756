using UnityEngine;

/// <summary>
/// Per-car shop price and base stats, in the order PlayerData.Initialize lists them.
/// </summary>
public class CarSetings
{
    public string name;
    public int prise;
    public int HP;
    public int DMG;
    public int Speed;
    public int Controll;

    public CarSetings(string name, int prise, int HP, int DMG, int Speed, int Controll)
    {
        this.name = name;
        this.prise = prise;
        this.HP = HP;
        this.DMG = DMG;
        this.Speed = Speed;
        this.Controll = Controll;
    }
}
