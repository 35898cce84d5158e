using UnityEngine;

/// <summary>
/// A road piece described only by its length and index fields.
/// </summary>
public class Tile : MonoBehaviour
{


    public float tileLength;
    public int tileIndex;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    
}
