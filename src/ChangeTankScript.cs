/*
 * Paints every renderer in tank with the colors entry at index i; ChangeTank advances i
 * cyclically, and Update reapplies that colour each frame while colorOnUpdate is set.
 */
using UnityEngine;

public class ChangeTankScript : MonoBehaviour {
	public Renderer[] tank;
	public Color[] colors;
	int i=0;
	
	void ChangeTank(){
		i++;
		i=i%colors.Length;
		for(int j=0;j<tank.Length;j++)
		{
			tank[j].material.color = colors[i];
		}
	}

	public bool colorOnUpdate = false;
	// Update is called once per frame
	void Update () {
		if(colorOnUpdate)
		{
			for(int j=0;j<tank.Length;j++)
			{
				tank[j].material.color = colors[i];
			}
		}
	}
}
