/*
 * Holds a single terrain id string and has no behaviour of its own.
 */
using UnityEngine;

public class EasyRoads3DTerrainID : MonoBehaviour {

    public string terrainid;

}
