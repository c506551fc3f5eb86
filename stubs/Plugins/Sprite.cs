// Stands in for the GUI kit's atlas sprite: keeps its colour and the lower left pixel of the atlas cell it shows.
using UnityEngine;

public class Sprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector2 lowerLeftPixel;

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetLowerLeftPixel(Vector2 pixel)
	{
		lowerLeftPixel = pixel;
	}
}
