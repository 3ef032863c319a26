/*
 * Each ChangeTexture call increments i and assigns material one, two or three by i modulo 3, so
 * the first call gives two.
 */
using UnityEngine;

public class ChangeTextureScript : MonoBehaviour {

	public Renderer render;
	public Material one;
	public Material two;
	public Material three;

	int i=0;
	void ChangeTexture()
	{
		i++;
		switch (i % 3)
		{
		case 0:
			render.material = one;
			break;
		case 1:
			render.material = two;
			break;
		case 2:
			render.material = three;
			break;
			
		}
	}
}
