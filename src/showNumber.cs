/*
 * Draws digits, from tex indexed 0 to 9, and a percent texture with GUI.DrawTexture, which works
 * only during OnGUI; Start caches tex[0]'s size for spacing.
 */
using UnityEngine;

public class showNumber : MonoBehaviour {

	public Texture2D[] tex = new Texture2D[10];
	
	private int numberWidth;
	private int numberheight;
	
	public Texture2D tex_Percent;
	
	void Start()
	{
		numberWidth = tex[0].width;
		numberheight = tex[0].height;
	}
	
	void Update()
	{
		
	}
	
	public void DrawPercent(int x, int y)
	{
		GUI.DrawTexture(new Rect(x, y, tex_Percent.width, tex_Percent.height), tex_Percent);
	}
	
	public void DrawNumbers(int number, int x, int y)
	{
		int index = 0;
		int temp = 0;
		
		index = 0;
		
		// Zero or a negative number draws a single 0 at x.
		if(number <= 0)
		{
			GUI.DrawTexture(new Rect(x - index * numberWidth, y, tex[temp].width, tex[temp].height), tex[0]);
		}
		else
		{
			// Digits go right to left from x, each numberWidth - 7 pixels further left, so 305
			// draws 5, then 0, then 3. At most 11 digits are drawn.
			while(number > 0)
			{
				temp = number % 10;
				number = number / 10;
				
				GUI.DrawTexture(new Rect(x - index * (numberWidth - 7), y, tex[temp].width, tex[temp].height), tex[temp]);
				
				index++;
				if(index > 10)
				{
					break;
				}
			}
		}
	}
}
