using UnityEngine;

/// <summary>
/// Saved state of one car: whether it is owned and the level (0..3) of each part in elementsLVL:
/// 0 front, 1 and 2 the sides, 3 rear, 4 top.
/// </summary>
[System.Serializable]
public class CarUpgrade
{
    public bool own;
    public int[] statsLVL;
    public int[] elementsLVL;
    public int[] elementsState;

    public CarUpgrade(bool own, int[] statsLVL, int[] elementsLVL, int[] elementsState)
    {
        this.own = own;
        this.statsLVL = statsLVL;
        this.elementsLVL = elementsLVL;
        this.elementsState = elementsState;
    }
}
