/*
 * A round on-screen button drawn with OnGUI. Update recomputes isClicked every frame from touches
 * on mobile or from Fire1 elsewhere, and GameController reads that flag. Position is a fraction of
 * screen width and height, and size is a fraction of height.
 */
using UnityEngine;

public class MobileButton : MonoBehaviour {

    public float buttonSize = 0.25f;
    public float positionX = 0.1f;
    public float positionY = 0.8f;
    public Texture texture;
    private float buttonRadius;

    public bool isClicked;

    private void Update() {
        if (texture == null) return;
        isClicked = false;
        // With buttonSize 0.25 on a 1080 px tall screen, the diameter is 270 px and the radius 135
        // px.
        buttonRadius = Screen.height * buttonSize / 2f;

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            foreach (Touch touch in Input.touches) {
                if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved) {
                    // Only Stationary or Moved touches count, so a touch in its Began frame does
                    // not press the button.
                    if (Vector2.Distance(new Vector2(Screen.width * positionX, Screen.height * positionY), touch.position) < buttonRadius) {
                        isClicked = true;
                    }
                }
            }
        } else {
            if (Input.GetButtonDown("Fire1")) {
                isClicked = true;
            }
        }
    }

    private void OnGUI() {
        if (texture == null) return;
        // GUI y runs downward, so positionY, which is measured from the bottom, is flipped.
        GUI.DrawTexture(new Rect(Screen.width * positionX - buttonRadius, Screen.height - Screen.height * positionY - buttonRadius,
            Screen.height * buttonSize, Screen.height * buttonSize), texture);
    }

}
