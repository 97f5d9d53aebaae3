/*
 * Keeps terrain around the player by arranging nine tiles in a 3x3 grid: the tile this component
 * is on starts at the centre, and eight copies share its TerrainData. Start creates the copies and
 * lays them out. Each Update finds the tile under the player; if it is not the centre tile, the
 * grid indices are shifted so that it becomes the centre, and every other tile is placed again
 * around it and relinked. Tiles are moved rather than created again, so the same nine objects are
 * reused.
 */
using UnityEngine;

public class InfiniteTerrain : MonoBehaviour {

    public GameObject PlayerObject;
    /// <summary>
    /// Indexed [x, z]: a first index of 0, 1 or 2 means low, centre or high x, and a second index
    /// of 0, 1 or 2 means high, centre or low z. Positions are always measured from [1,1].
    /// </summary>
    private Terrain[,] _terrainGrid = new Terrain[3,3];
 
    void Start () 
	{
        Terrain instance = gameObject.GetComponent<Terrain>();
        // All nine tiles use the same TerrainData, so they share one size, which lets every offset
        // below use the centre tile's size.
        _terrainGrid[0, 0] = Terrain.CreateTerrainGameObject(instance.terrainData).GetComponent<Terrain>();
        _terrainGrid[0, 1] = Terrain.CreateTerrainGameObject(instance.terrainData).GetComponent<Terrain>();
        _terrainGrid[0, 2] = Terrain.CreateTerrainGameObject(instance.terrainData).GetComponent<Terrain>();
        _terrainGrid[1, 0] = Terrain.CreateTerrainGameObject(instance.terrainData).GetComponent<Terrain>();
        // The original becomes the centre, so it stays where it was placed and the copies are laid
        // out around it.
        _terrainGrid[1, 1] = instance;
        _terrainGrid[1, 2] = Terrain.CreateTerrainGameObject(instance.terrainData).GetComponent<Terrain>();
        _terrainGrid[2, 0] = Terrain.CreateTerrainGameObject(instance.terrainData).GetComponent<Terrain>();
        _terrainGrid[2, 1] = Terrain.CreateTerrainGameObject(instance.terrainData).GetComponent<Terrain>();
        _terrainGrid[2, 2] = Terrain.CreateTerrainGameObject(instance.terrainData).GetComponent<Terrain>();
        this.UpdateTerrainPositionsAndNeighbors();

	
	}

    /// <summary>
    /// Places the eight outer tiles one tile size away from the centre tile, which this method
    /// never moves; with the centre at (0, 0, 0) and a size of 500 by 500, [0,0] goes to (-500, 0,
    /// 500) and [2,2] to (500, 0, -500).
    /// </summary>
    private void UpdateTerrainPositionsAndNeighbors()
    {
        _terrainGrid[0, 0].transform.position =
            new Vector3(_terrainGrid[1, 1].transform.position.x - _terrainGrid[1, 1].terrainData.size.x,
                        _terrainGrid[1, 1].transform.position.y,
                        _terrainGrid[1, 1].transform.position.z + _terrainGrid[1, 1].terrainData.size.z);

        _terrainGrid[0, 1].transform.position =
            new Vector3(_terrainGrid[1, 1].transform.position.x - _terrainGrid[1, 1].terrainData.size.x,
                        _terrainGrid[1, 1].transform.position.y,
                        _terrainGrid[1, 1].transform.position.z);

        _terrainGrid[0, 2].transform.position =
            new Vector3(_terrainGrid[1, 1].transform.position.x - _terrainGrid[1, 1].terrainData.size.x,
                        _terrainGrid[1, 1].transform.position.y,
                        _terrainGrid[1, 1].transform.position.z - _terrainGrid[1, 1].terrainData.size.z);

        _terrainGrid[1, 0].transform.position =
            new Vector3(_terrainGrid[1, 1].transform.position.x,
                        _terrainGrid[1, 1].transform.position.y,
                        _terrainGrid[1, 1].transform.position.z + _terrainGrid[1, 1].terrainData.size.z);

        _terrainGrid[1, 2].transform.position =
            new Vector3(_terrainGrid[1, 1].transform.position.x,
                        _terrainGrid[1, 1].transform.position.y,
                        _terrainGrid[1, 1].transform.position.z - _terrainGrid[1, 1].terrainData.size.z);

        _terrainGrid[2, 0].transform.position =
            new Vector3(_terrainGrid[1, 1].transform.position.x + _terrainGrid[1, 1].terrainData.size.x,
                        _terrainGrid[1, 1].transform.position.y,
                        _terrainGrid[1, 1].transform.position.z + _terrainGrid[1, 1].terrainData.size.z);

        _terrainGrid[2, 1].transform.position =
            new Vector3(_terrainGrid[1, 1].transform.position.x + _terrainGrid[1, 1].terrainData.size.x,
                        _terrainGrid[1, 1].transform.position.y,
                        _terrainGrid[1, 1].transform.position.z);

        _terrainGrid[2, 2].transform.position =
            new Vector3(_terrainGrid[1, 1].transform.position.x + _terrainGrid[1, 1].terrainData.size.x,
                        _terrainGrid[1, 1].transform.position.y,
                        _terrainGrid[1, 1].transform.position.z - _terrainGrid[1, 1].terrainData.size.z);

        // Arguments follow Unity's left, top, right, bottom order: lower x is left and higher z is
        // top, and null marks an edge of the 3x3 block.
        _terrainGrid[0, 0].SetNeighbors(null, null, _terrainGrid[1, 0], _terrainGrid[0, 1]);
        _terrainGrid[0, 1].SetNeighbors(null, _terrainGrid[0, 0], _terrainGrid[1, 1], _terrainGrid[0, 2]);
        _terrainGrid[0, 2].SetNeighbors(null, _terrainGrid[0, 1], _terrainGrid[1, 2], null);
        _terrainGrid[1, 0].SetNeighbors(_terrainGrid[0, 0], null, _terrainGrid[2, 0], _terrainGrid[1, 1]);
        _terrainGrid[1, 1].SetNeighbors(_terrainGrid[0, 1], _terrainGrid[1, 0], _terrainGrid[2, 1], _terrainGrid[1, 2]);
        _terrainGrid[1, 2].SetNeighbors(_terrainGrid[0, 2], _terrainGrid[1, 1], _terrainGrid[2, 2], null);
        _terrainGrid[2, 0].SetNeighbors(_terrainGrid[1, 0], null, null, _terrainGrid[2, 1]);
        _terrainGrid[2, 1].SetNeighbors(_terrainGrid[1, 1], _terrainGrid[2, 0], null, _terrainGrid[2, 2]);
        _terrainGrid[2, 2].SetNeighbors(_terrainGrid[1, 2], _terrainGrid[2, 1], null, null);
    }
	

    void Update()
    {
        Vector3 playerLoc = new Vector3(PlayerObject.transform.position.x, PlayerObject.transform.position.y, PlayerObject.transform.position.z);
        Terrain activeTer = null;
        int offsetX = 0;
        int offsetZ = 0; 

        // The bounds are inclusive, so on a shared edge the tile scanned first wins. On the centre
        // tile's low-x and high-z edges that is the outer tile, which triggers a shift.
        for(int x=0;x<3;x++)
        {
            for(int z=0;z<3;z++)
            {
                if(playerLoc.x >= this._terrainGrid[x,z].transform.position.x && playerLoc.x <= this._terrainGrid[x,z].transform.position.x + this._terrainGrid[x,z].terrainData.size.x)//Check if we're in the active terrain based on the X value.
                {
                    if(playerLoc.z >= this._terrainGrid[x,z].transform.position.z && playerLoc.z <= this._terrainGrid[x,z].transform.position.z + this._terrainGrid[x,z].terrainData.size.z)//Now check the active terrain based off of the Z value.
                    {
                        activeTer = this._terrainGrid[x,z];
                        // The offset moves the found tile to index 1; a tile found at x = 2 gives
                        // offsetX = -1, so every tile's first index drops by one.
                        offsetX = 1 - x;//Sets the offset for the grid rearrange
                        offsetZ = 1 - z;//Sets the offset for the grid rearrange
                        break;
                    }
                }
            }
            if(activeTer != null)//If we have found a terrain we can break from the loop.
                break;
        }

        // If the player is over no tile, activeTer is null and both offsets stay 0, so the grid is
        // rebuilt unchanged and placed again.
        if(activeTer != this._terrainGrid[1,1])//If we have reached the boundary of the center terrain.
        {
            Terrain[,] tmpGrid = new Terrain[3,3];
            for(int x=0;x<3;x++)
            {
                for(int z = 0; z<3;z++)
                {
                    // Indices wrap: with offsetX = -1, column 0 moves to 2, so the tiles left
                    // behind are reused on the far side. An offset is at most 1 either way, so one
                    // wrap is enough.
                    int newX = x + offsetX;
                    if(newX < 0)//Don't allow a value outside the array bounds
                        newX = 2;
                    else if(newX>2)
                        newX = 0;

                    int newZ = (z + offsetZ);
                    if(newZ < 0)//Don't allow a value outside the array bounds
                        newZ = 2;
                    else if (newZ > 2)

                        newZ = 0;
                    tmpGrid[newX,newZ] = this._terrainGrid[x,z];//We set the temp array using the new offset values
                }
            }
            this._terrainGrid = tmpGrid;//Set the terrain array to the new rearranged array
            // The new centre keeps its world position and the others are placed around it, so the
            // block advances one tile toward the player.
            this.UpdateTerrainPositionsAndNeighbors();//Update the positions in the new array.
        }
    }
}
