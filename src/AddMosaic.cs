/*
 * Moves the paint of two terrain texture layers onto the layers chosen for the two team names in
 * Context, and puts the old paint back when destroyed. Awake saves a copy of the alphamaps before
 * changing anything, and OnDestroy writes that copy back and flushes the terrain.
 */
using UnityEngine;

[System.Serializable]
public class AddMosaic : MonoBehaviour {
	public int team1Idx;
	public int team2Idx;
	public int marsIdx;
	public int mercuryIdx;
	public int apolloIdx;
	public int minervaIdx;
	
	/// <summary>
	/// Alphamaps as read in Awake, saved even when Awake returns early, so OnDestroy has data to
	/// write back.
	/// </summary>
	private float[,,] originalData;

	void Awake () {
		Context context = (Context)FindObjectOfType(typeof(Context));
		
		//index to write
		int teamIdx1 = 0;
		// A name other than the four below leaves index 0, which is read as no valid texture.
		int teamIdx2 = 0;
		
		if (context.name1 == "Mars")
			teamIdx1 = marsIdx;
		if (context.name1 == "Mercury")
			teamIdx1 = mercuryIdx;
		if (context.name1 == "Apollo")
			teamIdx1 = apolloIdx;
		if (context.name1 == "Minerva")
			teamIdx1 = minervaIdx;
			
		if (context.name2 == "Mars")
			teamIdx2 = marsIdx;
		if (context.name2 == "Mercury")
			teamIdx2 = mercuryIdx;
		if (context.name2 == "Apollo")
			teamIdx2 = apolloIdx;
		if (context.name2 == "Minerva")
			teamIdx2 = minervaIdx;			
		
		var terrain = (Terrain)gameObject.GetComponent(typeof(Terrain));
		TerrainData terrainData = terrain.terrainData;		
		originalData = terrainData.GetAlphamaps(0, 0, terrainData.alphamapHeight, terrainData.alphamapWidth);			
		
		//no valid texture
		if (teamIdx1 == 0 || teamIdx2 == 0) return;
		
		float[,,] data = terrainData.GetAlphamaps(0, 0, terrainData.alphamapHeight, terrainData.alphamapWidth);
		
		// Example: team1Idx 1 and name1 Mars with marsIdx 3 move each texel's layer-1 weight to
		// layer 3 and leave layer 1 at zero.
		for(var y=0; y<terrainData.alphamapHeight; y++){
			for(var x=0; x<terrainData.alphamapWidth; x++){
				
				float team1 = data[x,y,team1Idx];
				float team2 = data[x,y,team2Idx];
				
				// Zeroing both sources before writing either target keeps the weight when a target
				// is a source layer.
				data[x,y,team1Idx] = 0;
				data[x,y,team2Idx] = 0;
				
				data[x,y,teamIdx1] = team1;
				data[x,y,teamIdx2] = team2;
			}
		}
		terrainData.SetAlphamaps(0, 0, data);						
		terrain.Flush();
	}
	
	void OnDestroy () {
		var terrain = (Terrain)gameObject.GetComponent(typeof(Terrain));
		TerrainData terrainData = terrain.terrainData;
		terrainData.SetAlphamaps(0, 0, originalData);				
		terrain.Flush();
	}
				
}
