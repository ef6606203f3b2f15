/*
 * Holds a grid cell's row i and column j, filled when the grid appears.
 */
using UnityEngine;

public class CellCoordonates : MonoBehaviour
{
	public int i;
	public int j;
}
