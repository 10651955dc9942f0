/*
 * Serves as the parent transform that PanelSeriesList attaches its series panels to.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaceholderSeries : MonoBehaviour {
	public List<PanelButtonSeries> seriesList;
	
	// Use this for initialization
	void Awake () {
		LoadControls();		
	}
	
	private void LoadControls(){
	}
}
