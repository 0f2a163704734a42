/*
 * Plays a sprite-sheet animation by moving the material's texture offset and scale each frame.
 * Time.time and fps select a cell of a colCount by rowCount grid.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimateLoadingSprite : MonoBehaviour
{
    public int colCount = 4;
    public int rowCount = 4;
    public int rowNumber;
    public int colNumber;
    public int totalCells = 16;
    public int fps = 10;
    public Vector2 offset;

    public virtual void Update() => SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);

    public virtual void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        // With fps 10 and Time.time 2.35, index is 23 % 16 = 7. With 4 columns that is column 3,
        // row 1. Each cell is 0.25 wide, giving an offset of (0.75, 0.5).
        var index = (int) (Time.time * fps);
        index %= totalCells;
        var size = new Vector2(1f / colCount, 1f / rowCount);
        var column = index % colCount;
        var row = index / colCount;
        // The y value is flipped because texture v runs upward while rows are counted from the
        // top.
        offset = new Vector2(((column + colNumber) * size.x), 1f - size.y - ((row + rowNumber) * size.y));
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);
    }
}
