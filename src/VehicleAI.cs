using UnityEngine;

public class VehicleAI : MonoBehaviour
{
    public float speed = 1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Vehicles move toward negative z only while playing; speed is units per second.
        if(GameManager.getInstance.gameState == GAMESTATE.PLAYING)
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - speed * Time.deltaTime);
    }
}
