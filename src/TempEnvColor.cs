/*
 * Each click advances curr through 0 to 5, wrapping at totalShades, and setEnv sets the skybox
 * material's _Tint and the ocean renderer's _Color to the preset for that shade. Channels are
 * written as 0..255 and divided by div to give Unity's 0..1 colour range; nothing is applied until
 * the first click.
 */
using UnityEngine;

public class TempEnvColor : MonoBehaviour {
	public int curr = 1;
    public Renderer matOcean;
    public Material matSkybox;
	float div = 255f;
	int totalShades = 6;
	// Use this for initialization
	void Start () {
	
	}


    void OnClick()
    {
		// From the initial 1 the first click gives 2; after 5 comes 0, which falls to the default
		// preset, the same colours as case 3.
		curr = (curr + 1) % totalShades;
		setEnv();
        
    }
	void setEnv(){
		switch (curr)
		{
		case 1:
			matSkybox.SetColor("_Tint",new Color(128f/div,128f/div,128f/div,1));
			// Renderer.material gives the ocean its own material instance, while matSkybox is
			// changed as referenced.
			matOcean.material.SetColor("_Color",new Color(150f/div,150f/div,150f/div,1));
			break;
		case 2:
			matSkybox.SetColor("_Tint",new Color(180f/div,119f/div,119f/div,1));
			matOcean.material.SetColor("_Color",new Color(158f/div,100f/div,100f/div,1));
			break;
		case 3:
			matSkybox.SetColor("_Tint",new Color(197f/div,151f/div,106f/div,1));
			matOcean.material.SetColor("_Color",new Color(188f/div,161f/div,124f/div,1));
			break;
		case 4:
			matSkybox.SetColor("_Tint",new Color(0f/div,26f/div,51f/div,1));
			matOcean.material.SetColor("_Color",new Color(39f/div,46f/div,79f/div,1));
			break;
		case 5:
			matSkybox.SetColor("_Tint",new Color(193f/div,124f/div,60f/div,1));
			matOcean.material.SetColor("_Color",new Color(193f/div,124f/div,60f/div,1));
			break;
		default:
			matSkybox.SetColor("_Tint",new Color(197f/div,151f/div,106f/div,1));
			matOcean.material.SetColor("_Color",new Color(188f/div,161f/div,124f/div,1));
			break;
		}
	}
}
