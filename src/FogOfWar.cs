/*
 * Marks explored map cells in a size-by-size byte grid by writing 255 into the cell under the
 * player each frame; the whole grid can be read out or replaced.
 */
using UnityEngine;

/// <summary>
/// A grid of explored map cells; the cell under the player is marked each frame.
/// </summary>
public class FogOfWar : MonoBehaviour
{
    public static FogOfWar current;

    public int size = 64;
    public float cellSize = 50f;

    byte[] values;

    void Awake()
    {
        current = this;
        values = new byte[size * size];
    }

    void Update()
    {
        Transform player = GameManager.instance.playerTransform;
        if (player == null)
        {
            return;
        }
        // Cells are centred on the world origin: with size 64 and cellSize 50, x = 120 maps to 2 +
        // 32 = 34; the int cast truncates toward zero, so x = -30 and x = 30 both land in cell 32.
        int x = Mathf.Clamp((int)(player.position.x / cellSize) + size / 2, 0, size - 1);
        int z = Mathf.Clamp((int)(player.position.z / cellSize) + size / 2, 0, size - 1);
        values[z * size + x] = 255;
    }

    public byte[] GetFogValues()
    {
        return values;
    }

    public void SetFogValues(byte[] fogValues)
    {
        if (fogValues != null)
        {
            values = fogValues;
        }
    }
}
