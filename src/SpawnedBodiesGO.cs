/*
 * Moves the object sideways at speed units per second and destroys it once it passes x=12 or
 * x=-12.
 */
using UnityEngine;

public class SpawnedBodiesGO : MonoBehaviour
{
    public float speed;
    public bool moveLeft;
    public bool moveRight;
    // Update is called once per frame
    void Update()
    {
        if(moveLeft){
            // moveLeft translates along local +x and is removed at x≥12, while moveRight goes
            // along local -x and is removed at x≤-12.
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
        if(moveRight){
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }
        //iesirea din scena
        if(moveLeft){
            if(transform.position.x >= 12f){
                Destroy(gameObject);
            }
        }
        if(moveRight){
            if(transform.position.x <= -12f){
                Destroy(gameObject);
            }
        }
    }
}
