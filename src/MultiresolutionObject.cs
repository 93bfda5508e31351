/*
 * At start, resizes the GUITexture pixel inset through Utils.getY and offsets it by half its new
 * width and height so it stays centred.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour {

    GUITexture texture;
    public bool isMaintainAspectRatio = false;
    // Use this for initialization
    void Start ()
    {
        texture = transform.GetComponent<GUITexture>();
        
      texture.pixelInset = new Rect(-Utils.getY(texture.pixelInset.width) / 2, -Utils.getY(texture.pixelInset.height) / 2, Utils.getY(texture.pixelInset.width), Utils.getY(texture.pixelInset.height));
    }
}
