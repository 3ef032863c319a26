using UnityEngine;

public class EnergyBar : FillerBar {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnEnable()
    {

        EnergyManager.onEnergyUpdate += updateBar;

        updateBar(EnergyManager.EnergyValue);
        
    }
    private void OnDisable()
    {
        EnergyManager.onEnergyUpdate -= updateBar;
    }
}
