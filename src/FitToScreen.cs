/*
 * Stretches the sprite on this object so it exactly fills the main orthographic camera's view. The
 * scale on each axis is the view size divided by the sprite's size on that axis.
 */
using UnityEngine;

public class FitToScreen : MonoBehaviour {

    SpriteRenderer rend;

	// Use this for initialization
	void Start () {
        rend = GetComponent<SpriteRenderer>();

        float cameraHeight = Camera.main.orthographicSize;

        float cameraWidth = cameraHeight * Camera.main.aspect;

        // orthographicSize and the width derived from it are half-extents, so both are doubled to
        // get the full view size.
        cameraHeight *= 2;
        cameraWidth *= 2;

        float scaleWidth = cameraWidth / rend.sprite.bounds.size.x;
        float scaleHeight = cameraHeight / rend.sprite.bounds.size.y;

        Debug.Log(rend.sprite.bounds.size);

        transform.localScale = new Vector3(scaleWidth, scaleHeight, 1);
    }
}
