/*
 * Scrolls the material's detail albedo texture along V every frame, at half a unit per second.
 */
using UnityEngine;

public class BlocksOneDirection : MonoBehaviour {

    // Assets
    public Material material;


    // Variables
    Vector2 uvAnimationRate = new Vector2(0.0f, 1.0f);
    float speed = 0.5f;
    string textureName = "_DetailAlbedoMap";


    // Spin
    Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        // The offset grows without bound, for example (0, 2) after 4 seconds.
        uvOffset += ( uvAnimationRate * Time.deltaTime * speed);
            material.SetTextureOffset(textureName, uvOffset);
    }
}
